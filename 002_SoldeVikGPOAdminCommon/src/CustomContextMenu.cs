/*
 * Builds the context menu for a selected row from the row's Locked, Status and Cloaked values and
 * the caller's admin and GPO-enabled flags. The admin or user general list is copied, its Cloak
 * entry is swapped for UnCloak when needed, and an Enable or Disable entry is placed before it. A
 * locked row short-circuits to the shared Lock list for admins or to null for others. Otherwise
 * the Available or Checkout list goes in front, and text checks ignore case.
 */
using SoldeVik.GPOAdmin.Common.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SoldeVik.GPOAdmin.Common
{
    public class CustomContextMenu
    {
        public static List<ContextMenuItem> customContextMenuMain(DataRow dRowSelected, bool isWFAdmin,bool gpoEnabled)
        {
            List<ContextMenuItem> menus = new List<ContextMenuItem>();
            List<ContextMenuItem> generalItems;
            // ToList copies the shared list, so replacing the Cloak entry below leaves
            // AppConstants untouched.
            if (isWFAdmin)
                generalItems =  AppConstants.ContextMenuItems["General"].ToList<ContextMenuItem>();
            else
                generalItems = AppConstants.ContextMenuItems["GeneralUser"].ToList<ContextMenuItem>();

            // If the "Cloaked" column is missing the exception is swallowed and the menu stays
            // unchanged; only the admin list has a Cloak item to turn into UnCloak.
            try
            {
                if (dRowSelected["Cloaked"] != null)
                {
                    int cloakIndex = generalItems.FindIndex(m => m.ItemText == "Cloak");
                    if (dRowSelected["Cloaked"].ToString().ToUpper()== "YES" && cloakIndex >= 0)
                    {
                        generalItems[cloakIndex] = new ContextMenuItem() { ItemText = "UnCloak", ImagePath = "Iamge2.jpg" };

                    }
                }
            }
            catch (Exception )
			{
			}

            if (gpoEnabled)
            {
                menus.Add(new ContextMenuItem() { ItemText = "Disable", ImagePath = "Iamge1.jpg" });
            }
            else
            {
                menus.Add(new ContextMenuItem() { ItemText = "Enable", ImagePath = "Iamge1.jpg" });
            }
            menus.AddRange(generalItems);

            // Unlike Cloaked, Locked and Status are read outside a try, so a row without these
            // columns throws an ArgumentException to the caller.
            if (dRowSelected["Locked"].ToString().ToUpper() == "YES")
            {
                // Returns the shared Lock list itself, not a copy, and drops the Enable/Disable
                // and general items built above.
                if (isWFAdmin)
                    return AppConstants.ContextMenuItems["Lock"];
                else
                    return null;
            }
            else
            {
                // Example: for an admin with an enabled GPO and Status "available", the result is
                // the Available items, then Disable, then the admin general items.
                if (dRowSelected["Status"].ToString().ToUpper() == AppConstants.commons.Available.ToString().ToUpper())
                {
                    List<ContextMenuItem> menu = AppConstants.ContextMenuItems["Available"];
                    return menu.Concat(menus).ToList<ContextMenuItem>();
                }
                else if (dRowSelected["Status"].ToString().ToUpper().Contains(AppConstants.commons.CheckedOut.ToString().ToUpper()))
                {
                    // The test above uses Contains rather than equality, so any status text
                    // holding the CheckedOut name matches.
                    List<ContextMenuItem> menu = AppConstants.ContextMenuItems["Checkout"];
                    return menu.Concat(menus).ToList<ContextMenuItem>();

                }
                else
                {
                    return menus;
                }

            }
        }
    }
}
