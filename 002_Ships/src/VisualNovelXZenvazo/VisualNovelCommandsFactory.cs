/*
 * Creates novel command components from VNovelCommand values by matching enum names to command
 * class names, which are found by reflection and cached on first use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

namespace VisualNovelXZenvazo
{
    public class VisualNovelCommandsFactory
    {
        static Dictionary<string, Type> commandByName;

        private static bool isInitialized { get { return commandByName != null; } }

        private static void InitializeFactory()
        {
            if (isInitialized)
            {
                return;
            }

            // Every non-abstract class derived from VisualNovelCommand in its assembly is
            // registered; the base class itself is not, because IsSubclassOf excludes it.
            var commands = Assembly.GetAssembly(typeof(VisualNovelCommand))
                              .GetTypes()
                              .Where(myType => myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(VisualNovelCommand)));


            commandByName = new Dictionary<string, Type>();
            foreach (var commandType in commands)
            {
                // Keys are simple class names, so two command classes with the same name in
                // different namespaces make Add throw.
                commandByName.Add(commandType.Name, commandType);
            }
        }

        internal static IEnumerable<string> GetCommandNames()
        {
            InitializeFactory();
            return commandByName.Keys;
        }

        public static VisualNovelCommand AddCommand(VNovelCommand novelCommandName, VisualNovelControllerView obj)
        {
            VisualNovelCommand result = null;
            InitializeFactory();

            // An enum value with no class of the same name returns null and adds nothing.
            if (commandByName.ContainsKey(novelCommandName.ToString()))
            {
                Type type = commandByName[novelCommandName.ToString()];

                // The component goes on the view's GameObject and is also recorded in the view's
                // commands list.
                result = (VisualNovelCommand)obj.gameObject.AddComponent(type);
                obj.commands.Add(result);
            }

            return result;
        }
    }
}
