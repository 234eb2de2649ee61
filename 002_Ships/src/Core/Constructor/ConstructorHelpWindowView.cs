/*
 * On start, checks the saved settings and shows the constructor help only on the first constructor
 * run. It then clears that first-run flag and saves for the constructor screen.
 */
namespace Core.Constructor
{
    using UnityEngine;
    
    public class ConstructorHelpWindowView : HelpWindowView
    {
        protected override void Start()
        {
            base.Start();
            var settings = Common.manager.SaveManager.LoadSettings();
            if (settings.firstRunConstructor)
            {
                StartCoroutine(ShowHelp());
                settings.firstRunConstructor = false;
                GlobalSaveAction.save(Screens.Constructor);
            }
        }
    }
}
