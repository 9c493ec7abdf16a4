/*
 * Builds the menu description for the dockable application launcher as three groups. Select & Hide
 * holds one item, Quick Select holds the six room/space and system commands plus cFilterElements,
 * and Help holds help and about. Each item carries the command's full type name as both identifier
 * and class, a localized label, and this assembly's path. Deriving from MarshalByRefObject lets
 * callers in another AppDomain use the instance by reference.
 */
using Ac.AppApi.Controllers.Interfaces;
using Ac.AppApi.Models.Menu;
using Autodesk.Revit.UI;
using System;
using QuareZo.Revit.SmartSelect.Commands;
using QuareZo.Revit.SmartSelect.Properties;
using System.Reflection;
using Ac.Mui;

namespace QuareZo.Revit.SmartSelect.Menu
{
    using Resources = QuareZo.Revit.SmartSelect.Properties.Resources;

    [Serializable]
    public class DocableAppLauncher : MarshalByRefObject, IDocableMenuCreator
    {
        public DocableAppLauncher() : base()
        {
        }
        /// <summary>
        /// Always returns a menu object. If building throws, the exception goes to the Revit
        /// journal and the menu is returned with whatever groups were added before the failure,
        /// which may be none.
        /// </summary>
        public DocableMenu CreateDocableAplicationMenus(UIApplication uiApp)
        {
            DocableMenu docableMenu = new DocableMenu();
            try
            {
                // This assembly path is shared by every item below.
                string path = Assembly.GetExecutingAssembly().Location;
                
                // The six Quick Select commands match those in the ribbon dropdown, in the same
                // order.
                DockableMenuItem cSelectElementsRoomSpace = new DockableMenuItem(typeof(cSelectElementsRoomSpace).FullName,
                    Localization.GetString("commandSelectElementsRoomSpace"), path,
                    typeof(cSelectElementsRoomSpace).FullName);
                DockableMenuItem cSelectElementsRoomSpaceByFamily = new DockableMenuItem(typeof(cSelectElementsRoomSpaceByFamily).FullName,
                    Localization.GetString("commandSelectElementsRoomSpaceByFamily"), path,
                    typeof(cSelectElementsRoomSpaceByFamily).FullName);
                DockableMenuItem cSelectElementsRoomSpaceByType = new DockableMenuItem(typeof(cSelectElementsRoomSpaceByType).FullName,
                    Localization.GetString("commandSelectElementsRoomSpaceByType"), path,
                    typeof(cSelectElementsRoomSpaceByType).FullName);
                DockableMenuItem cSelectElementsSystem = new DockableMenuItem(typeof(cSelectElementsSystem).FullName,
                    Localization.GetString("commandSelectElementsSystem"), path,
                    typeof(cSelectElementsSystem).FullName);
                DockableMenuItem cSelectElementsSystemWithoutEnds = new DockableMenuItem(typeof(cSelectElementsSystemWithoutEnds).FullName,
                    Localization.GetString("commandSelectElementsSystemWithoutEnds"), path,
                    typeof(cSelectElementsSystemWithoutEnds).FullName);
                DockableMenuItem cSelectElementsSystemEnds = new DockableMenuItem(typeof(cSelectElementsSystemEnds).FullName,
                    Localization.GetString("commandSelectElementsSystemEnds"), path,
                    typeof(cSelectElementsSystemEnds).FullName);
                DockableMenuItem cFilterElements = new DockableMenuItem(typeof(cFilterElements).FullName,
                    Localization.GetString("commandFilterElements"), path,
                    typeof(cFilterElements).FullName);

                // The Quick Select group is filled first but added to the menu after Select &
                // Hide, so group order is set only by the MenuGroups.Add calls.
                DocableMenuGroup buttonQuickSelectGroup = new DocableMenuGroup();
                buttonQuickSelectGroup.Definition.Text = Localization.GetString("labelQuickSelect","Quick Select");
                
                // Assign the menu items to the group
                buttonQuickSelectGroup.MenuItems.Add(cSelectElementsRoomSpace);
                buttonQuickSelectGroup.MenuItems.Add(cSelectElementsRoomSpaceByFamily);
                buttonQuickSelectGroup.MenuItems.Add(cSelectElementsRoomSpaceByType);
                buttonQuickSelectGroup.MenuItems.Add(cSelectElementsSystem);
                buttonQuickSelectGroup.MenuItems.Add(cSelectElementsSystemWithoutEnds);
                buttonQuickSelectGroup.MenuItems.Add(cSelectElementsSystemEnds);
                // cFilterElements appears here but has no entry in the ribbon dropdown built by
                // CreateMenu.
                buttonQuickSelectGroup.MenuItems.Add(cFilterElements);

                DocableMenuGroup buttonSelectHideGroup = new DocableMenuGroup();
                buttonSelectHideGroup.Definition.Text = Localization.GetString("labelSelectHide","Select & Hide");
                // Its label uses the same localized key as the group heading.
                DockableMenuItem cQuickHide = new DockableMenuItem(typeof(cQuickHide).FullName,
                    Localization.GetString("labelSelectHide", "Select & Hide"), path,
                                    typeof(cQuickHide).FullName);
                buttonSelectHideGroup.MenuItems.Add(cQuickHide);

                // Select & Hide becomes the first group in the menu.
                docableMenu.MenuGroups.Add(buttonSelectHideGroup);
                docableMenu.MenuGroups.Add(buttonQuickSelectGroup);

                // Uses the icon_16x16_Help image, unlike the ribbon's help command, which uses
                // cEHelp.
                DockableMenuItem cEHelp = new DockableMenuItem(typeof(commandEHelp).FullName,
                    Localization.GetString(nameof(commandEHelp)), path,
                    typeof(commandEHelp).FullName, Resources.icon_16x16_Help);
                DockableMenuItem cAbout = new DockableMenuItem(typeof(commandAbout).FullName,
                    Localization.GetString(nameof(commandAbout)), path,
                    typeof(commandAbout).FullName, Resources.icon_16x16_about1);
                // The help group is listed last, after Quick Select.
                DocableMenuGroup buttonHelpGroup = new DocableMenuGroup();
                buttonHelpGroup.Definition.Text = Localization.GetString("labelHelp","Help");
                // Assign the menu items to the group
                buttonHelpGroup.MenuItems.Add(cEHelp);
                buttonHelpGroup.MenuItems.Add(cAbout);
                docableMenu.MenuGroups.Add(buttonHelpGroup);
            }
            catch (Exception ex)
            {
                // Message and stack trace go to the journal as separate comments.
                uiApp.Application.WriteJournalComment(ex.Message,true);
                uiApp.Application.WriteJournalComment(ex.StackTrace,true);
            }

            return docableMenu;
        }
    }
}
