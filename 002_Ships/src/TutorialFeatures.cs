/*
 * Static tutorial helpers: a name-to-type factory that adds tutorial step components to the
 * tutorial panel, and helpers that highlight and restrict the constructor's item buttons. On first
 * use the factory scans the assembly once for concrete TutorialCommand subclasses and maps each
 * class name to its type, so a TutorialCommandName value must match a class name exactly. The
 * AddBacklight overloads spawn a pooled highlight behind the button of each named item. The Set
 * methods show the listed items' buttons, hide all the others and select the first listed item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class TutorialFeatures
{
    /// <summary>
    /// Null until InitializeFactory runs; keys are short class names without a namespace.
    /// </summary>
    private static Dictionary<string, Type> commandByName;

    private static bool isInitialized
    {
        get { return commandByName != null; }
    }

    private static void InitializeFactory()
    {
        // Returns at once after the first call, so the reflection scan runs only once.
        if (isInitialized) return;

        // Only the assembly that declares TutorialCommand is searched; IsSubclassOf leaves out
        // TutorialCommand itself, and abstract steps are skipped.
        var types = Assembly.GetAssembly(typeof(TutorialCommand)).GetTypes().Where(myType =>
            myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(TutorialCommand)));

        commandByName = new Dictionary<string, Type>();
        foreach (var type in types)
        {
            // Add throws if two step classes share a name in different namespaces.
            commandByName.Add(type.Name, type);
        }
    }

    internal static IEnumerable<string> GetCommandNames()
    {
        InitializeFactory();
        return commandByName.Keys;
    }

    /// <summary>
    /// Looks up the enum value's name; if it is, for example, TutorialEndCommand, that component is
    /// added to the panel's GameObject. Execute is not called here, and an unknown name adds
    /// nothing and returns null.
    /// </summary>
    public static ICommand AddCommand(TutorialCommandName commandName, TutorialPanelView obj)
    {
        TutorialCommand command = null;
        InitializeFactory();
        if (commandByName.ContainsKey(commandName.ToString()))
        {
            Type t = commandByName[commandName.ToString()];
            command = (TutorialCommand) obj.gameObject.AddComponent(t);
        }

        return command;
    }

    /// <summary>
    /// For each name, places one highlight at the alter button of the first matching gun power,
    /// under the same parent. Names with no match add nothing, so the list can be shorter than
    /// names; its order follows names.
    /// </summary>
    public static List<GameObject> AddBacklight(List<GunNames> names, GameObject prefab)
    {
        var list = new List<GameObject>();
        foreach (var name in names)
        {
            foreach (var param in Constructor.Manager.firstGun.AllPowers)
            {
                if (param.power == name)
                {
                    var poolVO = new PoolObjectVO(prefab, param.alterButton.transform.position,
                        Quaternion.identity, param.alterButton.transform.parent, 2);
                    // newGameObject is read right after these two dispatches, so they must have
                    // filled it by then.
                    Common.CreateObjectInPoolSignal.Dispatch(poolVO);
                    Common.ReuseObjectInPoolSignal.Dispatch(poolVO);
                    // Index 0 makes the highlight the first child, so it is drawn before, and so
                    // behind, the button.
                    poolVO.newGameObject.transform.SetSiblingIndex(0);
                    list.Add(poolVO.newGameObject);
                    // Stops at the first matching entry, so each name gets at most one highlight.
                    break;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Same as the gun overload, matching shields on dominion and using each entry's button.
    /// </summary>
    public static List<GameObject> AddBacklight(List<ShieldNames> names, GameObject prefab)
    {
        var list = new List<GameObject>();
        foreach (var name in names)
        {
            foreach (var param in Constructor.Manager.shields.AllDominions)
            {
                if (param.dominion == name)
                {
                    var poolVO = new PoolObjectVO(prefab, param.button.transform.position, Quaternion.identity,
                        param.button.transform.parent, 2);
                    Common.CreateObjectInPoolSignal.Dispatch(poolVO);
                    Common.ReuseObjectInPoolSignal.Dispatch(poolVO);
                    poolVO.newGameObject.transform.SetSiblingIndex(0);
                    list.Add(poolVO.newGameObject);
                    break;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Same as the gun overload, matching tactics on act.
    /// </summary>
    public static List<GameObject> AddBacklight(List<TacticNames> names, GameObject prefab)
    {
        var list = new List<GameObject>();
        foreach (var name in names)
        {
            foreach (var param in Constructor.Manager.tactics.AllActs)
            {
                if (param.act == name)
                {
                    var poolVO = new PoolObjectVO(prefab, param.button.transform.position, Quaternion.identity,
                        param.button.transform.parent, 2);
                    Common.CreateObjectInPoolSignal.Dispatch(poolVO);
                    Common.ReuseObjectInPoolSignal.Dispatch(poolVO);
                    poolVO.newGameObject.transform.SetSiblingIndex(0);
                    list.Add(poolVO.newGameObject);
                    break;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Same as the gun overload, matching fighters on throne.
    /// </summary>
    public static List<GameObject> AddBacklight(List<FighterNames> names, GameObject prefab)
    {
        var list = new List<GameObject>();
        foreach (var name in names)
        {
            foreach (var param in Constructor.Manager.fighters.AllThrones)
            {
                if (param.throne == name)
                {
                    var poolVO = new PoolObjectVO(prefab, param.button.transform.position, Quaternion.identity,
                        param.button.transform.parent, 2);
                    Common.CreateObjectInPoolSignal.Dispatch(poolVO);
                    Common.ReuseObjectInPoolSignal.Dispatch(poolVO);
                    poolVO.newGameObject.transform.SetSiblingIndex(0);
                    list.Add(poolVO.newGameObject);
                    break;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Same as the gun overload, matching spells on soul.
    /// </summary>
    public static List<GameObject> AddBacklight(List<SpellNames> names, GameObject prefab)
    {
        var list = new List<GameObject>();
        foreach (var name in names)
        {
            foreach (var param in Constructor.Manager.spells.AllSouls)
            {
                if (param.soul == name)
                {
                    var poolVO = new PoolObjectVO(prefab, param.button.transform.position, Quaternion.identity,
                        param.button.transform.parent, 2);
                    Common.CreateObjectInPoolSignal.Dispatch(poolVO);
                    Common.ReuseObjectInPoolSignal.Dispatch(poolVO);
                    poolVO.newGameObject.transform.SetSiblingIndex(0);
                    list.Add(poolVO.newGameObject);
                    break;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// The entry matching names[0] is shown and selected with true; entries matching names[1] to
    /// names[3] are shown and, while universalCell is empty, dispatched with false; all others are
    /// hidden. With names {A, B, C, D} and powers A to F, E and F are hidden. names needs at least
    /// four entries because indices up to 3 are read.
    /// </summary>
    public static void SetWeapons(List<GunNames> names)
    {
        foreach (var param in Constructor.Manager.firstGun.AllPowers)
        {
            if (param.power == names[0])
            {
                param.alterButton.transform.parent.gameObject.SetActive(true);
                Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.alterButton, true);
            }
            else if (param.power == names[1] || param.power == names[2] || param.power == names[3])
            {
                param.alterButton.transform.parent.gameObject.SetActive(true);
                if (Constructor.Manager.constructorManagerView.universalCell.GetItem() == null)
                {
                    Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.alterButton, false);
                }
            }
            else
            {
                param.alterButton.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same rule as SetWeapons, applied to shield buttons.
    /// </summary>
    public static void SetShields(List<ShieldNames> names)
    {
        foreach (var param in Constructor.Manager.shields.AllDominions)
        {
            if (param.dominion == names[0])
            {
                param.button.transform.parent.gameObject.SetActive(true);
                Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.button, true);
            }
            else if (param.dominion == names[1] || param.dominion == names[2] || param.dominion == names[3])
            {
                param.button.transform.parent.gameObject.SetActive(true);
                if (Constructor.Manager.constructorManagerView.universalCell.GetItem() == null)
                {
                    Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.button, false);
                }
            }
            else
            {
                param.button.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same rule as SetWeapons, applied to tactic buttons.
    /// </summary>
    public static void SetTactics(List<TacticNames> names)
    {
        foreach (var param in Constructor.Manager.tactics.AllActs)
        {
            if (param.act == names[0])
            {
                param.button.transform.parent.gameObject.SetActive(true);
                Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.button, true);
            }
            else if (param.act == names[1] || param.act == names[2] || param.act == names[3])
            {
                param.button.transform.parent.gameObject.SetActive(true);
                if (Constructor.Manager.constructorManagerView.universalCell.GetItem() == null)
                {
                    Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.button, false);
                }
            }
            else
            {
                param.button.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unlike the other setters, only three names are read, names[1] and names[2] are shown without
    /// any dispatch, and the fighters are sorted afterwards.
    /// </summary>
    public static void SetFighters(List<FighterNames> names)
    {
        foreach (var param in Constructor.Manager.fighters.AllThrones)
        {
            if (param.throne == names[0])
            {
                param.button.transform.parent.gameObject.SetActive(true);
                Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.button, true);
            }
            else if (param.throne == names[1] || param.throne == names[2])
            {
                param.button.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                param.button.transform.parent.gameObject.SetActive(false);
            }
        }

        SortFightersHandler.SortFighters();
    }

    /// <summary>
    /// Same rule as SetWeapons, applied to spell buttons.
    /// </summary>
    public static void SetSpells(List<SpellNames> names)
    {
        foreach (var param in Constructor.Manager.spells.AllSouls)
        {
            if (param.soul == names[0])
            {
                param.button.transform.parent.gameObject.SetActive(true);
                Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.button, true);
            }
            else if (param.soul == names[1] || param.soul == names[2] || param.soul == names[3])
            {
                param.button.transform.parent.gameObject.SetActive(true);
                if (Constructor.Manager.constructorManagerView.universalCell.GetItem() == null)
                {
                    Constructor.Manager.constructorManagerView.OnSelectButtonSignal.Dispatch(param.button, false);
                }
            }
            else
            {
                param.button.transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
