/*
 * Turns the native settings of the vault select-entity dialog into the managed select-file
 * service's types: file options with a fixed action, and the native multiple-selection flag mapped
 * onto the managed one. The constructor keeps the settings pointer and the attach flag for the
 * object's lifetime.
 */
using System;
using Connectivity.Services.Document;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.DataManagement.Addin.Vault;
using Autodesk.Connectivity.WebServices;

public class VaultSelectEntityDialogImpl
{
    /// <summary>
    /// Held as a raw pointer and never copied or freed here, so the native side must keep the
    /// settings alive while this object is in use.
    /// </summary>
    private unsafe VaultSelectEntitySettings* m_dialogSettings;
    private bool m_attachDlg;
    private Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.SelectFileResult m_results;
       
    public unsafe VaultSelectEntityDialogImpl(VaultSelectEntitySettings* dialogSettings, bool attachDlg)
    {
        m_dialogSettings = dialogSettings;
        m_attachDlg = attachDlg;
    }

    Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.SelectFileOptions GetManagedActionOptions()
    {
        Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.SelectFileOptions refOptions=new Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.SelectFileOptions();
        // The action is always OpenAllTypes, whatever the settings hold.
        refOptions.Action=Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.SelectFileOptions.Actions.OpenAllTypes;
        // Keeps this instance reachable until the options are built.
        GC.KeepAlive(this);
        return refOptions;
    }
    
    /// <summary>
    /// Anything other than Single or Multiple, including unknown values, maps to Span.
    /// </summary>
    Autodesk.DataManagement.Addin.Framework.Configuration.FileType.MultiSelectFlag GetManagedFilterMultiSelectFlag(VaultSelectEntitySettings.FilterMultipleSelectFlag flag)
    {
        if(flag==VaultSelectEntitySettings.FilterMultipleSelectFlag.Single)
        {
            return Autodesk.DataManagement.Addin.Framework.Configuration.FileType.MultiSelectFlag.Single;
        }
        else
        {
            if(flag==VaultSelectEntitySettings.FilterMultipleSelectFlag.Multiple)
            {
                return Autodesk.DataManagement.Addin.Framework.Configuration.FileType.MultiSelectFlag.Multiple;
            }
            else
            {
                return Autodesk.DataManagement.Addin.Framework.Configuration.FileType.MultiSelectFlag.Span;
            }
        }
    }
};
