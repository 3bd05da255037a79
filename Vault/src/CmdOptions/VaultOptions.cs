/*
 * Pushes the current icon-size and view-only settings into the stored options and native icon
 * state when those options change. IconSizeChanged copies the large-icons setting into
 * Entry.Options, updates two native icon indexes and sets the large-icon flag on the native entity
 * manager. The view-only handler and its static twin both forward their setting to
 * changeSymbIconIndex. The instance handlers run the static logic and keep the handler object
 * alive until it finishes.
 */
using System;

using Connectivity.AutoCAD.Forms;
using Events;
using Autodesk.DataManagement.Addin.Vault;
using Autodesk.DataManagement.Addin.Vault.Configuration;

namespace CmdOptions
{
      class VaultOptions
      {
          public OptionsDialog m_vaultOptions = null;
          
          unsafe private Command.CheckIn.Settings* m_pSettings = null;
          
          unsafe public static void IconSizeChanged()
          {
              Options opts = Entry.Options;
              opts.UseLargeStatusIcons = UseLargeIcons.Setting;
              
              NativeMethods.changeIconIndex(UseLargeIcons.Setting);
              NativeMethods.propDlgIconIndex(UseLargeIcons.Setting);
              
              // The entity manager pointer comes back from native code and is used at once, so the
              // flag lands on the manager current at this call.
              VaultEvent* pVaultEvent=NativeMethods.AcPlDSDEntityMgr();
              bool icon = UseLargeIcons.Setting;
              NativeMethods.SetLargeIcons(pVaultEvent, icon);
          }
          
          public void IconSizeChangedEventHandler(object sender, System.EventArgs e)
          {
              IconSizeChanged();
              // Keeps this handler object reachable until the native calls made through
              // IconSizeChanged have returned.
              System.GC.KeepAlive(this);
          }

          public void IgnoreAutoCADViewOnlyChangesEventHandler(object sender, System.EventArgs e)
          {
              bool b = Connectivity.AutoCAD.Forms.IgnoreAutoCADViewOnlyChanges.Setting;
              NativeMethods.changeSymbIconIndex(b);
              System.GC.KeepAlive(this);
          }
          
          public static void IgnoreAutoCADViewOnlyChanges()
          {
              bool b = Connectivity.AutoCAD.Forms.IgnoreAutoCADViewOnlyChanges.Setting;
              NativeMethods.changeSymbIconIndex(b);
          }
      };
};
