/*
 * Shows one Vault file-details form at a time in a palette panel and remembers a form for each
 * document, keyed by a document pointer value. CShowDetailsPanel is a lazily created singleton
 * that maps each document to a CDocumentOptionalSDForm. That object holds at most one CSDForm
 * wrapper plus the master id of the form last provided. TryUsingLastCurrentForm reuses the
 * remembered form when it is still current and otherwise tells the caller which file needs a new
 * one. Panel operations are skipped while m_initialized is false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Common.SharedLibCSharp;

class CSDForm
{
    public VaultFileDetailsForm DetailsForm = null;
    /// <summary>
    /// Set by InvalidateSDForm so the form is rebuilt rather than reused; cleared whenever a form
    /// is provided.
    /// </summary>
    public bool obsolete = false;
    
    public CSDForm(VaultFileDetailsForm itemForm)
    {
        DetailsForm = itemForm;
        obsolete = false;
    }
    public void reset(VaultFileDetailsForm itemForm)
    {
        DetailsForm = itemForm;
        obsolete = false;
    }
}
class CDocumentOptionalSDForm
{
  /// <summary>
  /// Single slot: providing a form overwrites the previous one, so a document remembers only its
  /// latest form.
  /// </summary>
  private CSDForm m_sdForm = null;
  private long m_currentMasterId = -1;
  
  public CSDForm GetSDFormByMasterId(long id)
  {
    if (m_sdForm != null)
    {
      // Matches on the master id of the wrapped form's file, not on the form object itself.
      if (m_sdForm.DetailsForm.File.MasterId == id)
      {
        return m_sdForm;
      }
    }
    return null;
  }

  public void ProvideDetailsForm(VaultFileDetailsForm frm)
  {
    if (m_sdForm != null)
    {
      m_sdForm.DetailsForm = frm;
      m_sdForm.obsolete = false;
    }
    else
    {
      m_sdForm = new CSDForm(frm);
    }
    // Taken from the new form's file, so CurrentMasterId names the form now held in the slot.
    m_currentMasterId = frm.File.MasterId;
    GC.KeepAlive(this);
  }

  public void InvalidateSDForm()
  {
    if (m_sdForm != null)
    {
      m_sdForm.obsolete = true;
    }
  }
  /// <summary>
  /// Closes the underlying Windows Forms form and empties the slot with master id -1, which
  /// TryUsingLastCurrentForm reads as no remembered form.
  /// </summary>
  public void CloseForm()
  {
    if (m_sdForm != null)
    {
      ((Form)m_sdForm.DetailsForm).Close();
    }
    m_sdForm = null;
    m_currentMasterId = -1;
  }

  public VaultFileDetailsForm GetAvailableForm()
  {
      if(m_sdForm!=null)
      {
          return m_sdForm.DetailsForm;
      }
      else
      {
          return null;
      }
  }

  public long CurrentMasterId
  {
    get { return m_currentMasterId;}
  }
};

public class CDummyDetailsEventListener : VaultCommandsEventListener
{
    /// <summary>
    /// Does nothing when called; it is declared virtual so a subclass can supply the behavior.
    /// </summary>
    virtual public void OpenVaultDocumentation(string vaultFilePath, Connectivity.Services.Document.FileVersion fileVersion, bool releasedBiased)
    {
    }
};

class CShowDetailsPanel
{
    private bool m_initialized = false;
    // AutoCAD m_docIntPtr is a 32bits(win32) OR 64bits(Win64) unsigned integer, it is not int64
    private long m_docIntPtr = 0;
    
    private Autodesk.AutoCAD.Windows.PaletteSet m_paletteSet = null;
    private Panel m_panel = null;
    private FileDetailsCommand m_fileDetailsCmd = new FileDetailsCommand();
    private VaultFileDetailsForm m_emptyDetailsForm = null;
    /// <summary>
    /// Per-document form memory keyed by the document pointer value; GetDocumentSDForm creates
    /// entries on demand and RemoveDocumentSDForm drops them.
    /// </summary>
    private Dictionary<long,CDocumentOptionalSDForm> m_DocPtrToSDFormsMap = new Dictionary<long,CDocumentOptionalSDForm>();
    

    //----------------------------------------------------------------------------
    // Singleton
    private static CShowDetailsPanel m_instance = null;
    
    /// <summary>
    /// Creates the shared instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static CShowDetailsPanel Instance()
    {
        if (m_instance == null)
        {
            m_instance = new CShowDetailsPanel();
        }
        return m_instance;
    }
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    public bool Visible
    {
        set
        {
            if (m_initialized)
            {
                m_paletteSet.Visible = value;
            }
            GC.KeepAlive(this);
        }
        // Reports false while uninitialized, without touching the palette set.
        get
        {
            byte retVal;
            if (m_initialized)
            {
                if (m_paletteSet.Visible)
                {
                    retVal =1;
                }
                else
                {
                    retVal =0;
                }
            }
            else
            {
                retVal = 0;
            }
            GC.KeepAlive(this);
            return retVal!=0;
        }
    }
    
    //----------------------------------------------------------------------------
    public FileDetailsCommand FileDetailsCmd
    {
        get
        {
            return m_fileDetailsCmd;
        }
    }
    
    public long CurrentDocumentAsLongLong
    {
        get
        {
            return m_docIntPtr;
        }
    }
    //----------------------------------------------------------------------------

    public CDocumentOptionalSDForm GetDocumentSDForm(long docIntPtr)
    {
        // Never returns null: a missing document gets a fresh empty entry, so even a plain lookup
        // adds to the map.
        CDocumentOptionalSDForm doc = null;
        m_DocPtrToSDFormsMap.TryGetValue(docIntPtr,out doc);
        if (doc == null)
        {
            doc = new CDocumentOptionalSDForm();
            m_DocPtrToSDFormsMap.Add(docIntPtr, doc);
        }
        GC.KeepAlive(this);
        return doc;        
    }

    public void RemoveDocumentSDForm(long docIntPtr)
    {
        CDocumentOptionalSDForm doc = null;
        m_DocPtrToSDFormsMap.TryGetValue(docIntPtr,out doc);
        if (doc != null)
        {
            doc.CloseForm();
            m_DocPtrToSDFormsMap.Remove(docIntPtr);
        }
        GC.KeepAlive(this);
    }
    //----------------------------------------------------------------------------
    public void ClearDetailsForm()
    {
        // Resets the current document to 0 even when uninitialized, so CurrentDocumentAsLongLong
        // reads 0 after any clear.
        m_docIntPtr = 0;
        if (m_initialized)
        {
            m_panel.Controls.Clear();
        }
        GC.KeepAlive(this);
    }
    //----------------------------------------------------------------------------
    public void SetEmptyDetailsForm()
    {
        if (m_initialized)
        {
            ClearDetailsForm();
            m_panel.Controls.Add(m_emptyDetailsForm);
        }
        GC.KeepAlive(this);
    }
    
    //----------------------------------------------------------------------------
    public void SetCurrentDetailsForm(long docIntPtr,VaultFileDetailsForm frm)
    {
        // Records the form for the document before swapping it into the cleared panel; m_docIntPtr
        // must be set after ClearDetailsForm, which resets it to 0.
        if (m_initialized)
        {
            GetDocumentSDForm(docIntPtr).ProvideDetailsForm(frm);
            ClearDetailsForm();
            m_panel.Controls.Add(frm);
            m_docIntPtr = docIntPtr;
        }
    }
    //----------------------------------------------------------------------------
    
    public long TryUsingLastCurrentForm(long docIntPtr,bool toBeRefreshed)
    {
        // Returns -2 when the document has no remembered form, and the remembered master id when a
        // refresh is requested or the form is obsolete. It returns -1 after showing the remembered
        // form; e.g. for remembered id 42, toBeRefreshed true gives 42, and both flags false shows
        // the form and gives -1.
        CDocumentOptionalSDForm sdForm = GetDocumentSDForm(docIntPtr);
        {
            long lastMasterId= sdForm.CurrentMasterId;
            if ( lastMasterId < 0)
            {
                GC.KeepAlive(this);
                return -2;
            }
            
            CSDForm trialForm = sdForm.GetSDFormByMasterId(lastMasterId);
            if (trialForm == null)
            {
               GC.KeepAlive(this);
                return -2;
            }
            
            // Hands back the id so the caller can build a fresh form for that file instead of
            // reusing this one.
            if (toBeRefreshed || trialForm.obsolete)
            {
                 GC.KeepAlive(this);
                return lastMasterId;
            }
            SetCurrentDetailsForm(docIntPtr,trialForm.DetailsForm);
            return -1;
        }
    }
    
        
    /// <summary>
    /// Clears the panel, closes and forgets the document's form, then shows the empty placeholder
    /// form when initialized.
    /// </summary>
    public void CloseForm(long docIntPtr)
    {
        ClearDetailsForm();
        RemoveDocumentSDForm(docIntPtr);
        if (m_initialized)
        {
            m_panel.Controls.Add(m_emptyDetailsForm);
        }
        GC.KeepAlive(this);
    }
};
