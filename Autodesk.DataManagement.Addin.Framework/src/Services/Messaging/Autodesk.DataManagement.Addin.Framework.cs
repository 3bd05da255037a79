using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Currency.Messaging;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Explorer.Framework;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Restriction = Connectivity.Explorer.Framework.RestrictionsDialog.RestrictionReasonPair;
using Type = Autodesk.DataManagement.Addin.Framework.Currency.Messaging.Type;

namespace Autodesk.DataManagement.Addin.Framework.Services.Messaging {
  // ------------------------------------------------------------------------------------------------------------------
  public class Log : ILog {
    /// <summary>
    /// Messages keep their insertion order, and duplicate keys are allowed; each entry is shown as
    /// its own row.
    /// </summary>
    List<Tuple<string, IMessage>> _messageList = new List<Tuple<string, IMessage>>();

    // ----------------------------------------------------------------------------------------------------------------
    public Log(string title, string summary) {
      Title = title;
      Summary = summary;
      // Logs start out keyed; clear HasKey for logs whose messages have no meaningful key, such as
      // those added through Add(IMessage).
      HasKey = true;
    }

    // ----------------------------------------------------------------------------------------------------------------
    public void Add(IMessage msg) {
      // The key is null here, so such entries only make sense in a log whose HasKey is false.
      Add(null, msg);
    }

    // ----------------------------------------------------------------------------------------------------------------
    public void Add(string key, IMessage msg) {
      _messageList.Add(new Tuple<string, IMessage>(key, msg));
    }

    // ----------------------------------------------------------------------------------------------------------------
    public IList<Tuple<string, IMessage>> Messages => _messageList.AsReadOnly();

    // ----------------------------------------------------------------------------------------------------------------
    public bool IsEmpty => Messages.Count == 0;

    // ----------------------------------------------------------------------------------------------------------------
    public string Title { get; set; }
    public string Summary { get; set; }

    public bool HasKey { get; set; }

    // ----------------------------------------------------------------------------------------------------------------
    public static Log CreateRestrictionLog(string operationName) {
      // The operation name fills the resource format strings for both the title and the summary.
      return new Log(string.Format(Resource.RestrictionTitle, operationName),
        string.Format(Resource.RestrictionMessage, operationName));
    }
  }

  public static class ILogExtensions {
    public static void Add(this ILog log, IFile file, IMessage msg) {
      // The file's Name serves as the key, so several files with the same name share one key.
      log.Add(file.Name, msg);
    }
  }


} // namespace
namespace Autodesk.DataManagement.Addin.Framework.Services.Messaging {
  // ------------------------------------------------------------------------------------------------------------------
  /// <summary>
  /// Basic implementation for generating output to the user using the client;s UI.
  /// </summary>
  public class Handler : IHandler {
    /// <summary>
    /// A parameterless constructor is declared explicitly next to the optional-argument one, so
    /// callers needing a true default constructor still get the shared title.
    /// </summary>
    public Handler():
    this(null) {

    }
    // ----------------------------------------------------------------------------------------------------------------
    public Handler(string title = null) {
      // A null title falls back to the shared options' dialog title, read once at construction;
      // later changes to the options do not reach an existing handler.
      DialogTitle = title ?? Root.SharedInstance.Options.DialogTitle;
    }

    // ----------------------------------------------------------------------------------------------------------------
    public string DialogTitle { get; set; }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Outputs the given messages to the client's UI.  Shows the message as an error by default.
    /// Override this function to customize this for your add-in.  The is for a one-shot message, or a message that
    /// can be generated after a transaction.  
    /// Note: it may be a good idea to append a "\n" at the end of the message if you are going to make multiple 
    /// succesive calls to this method.
    /// </summary>
    /// <param name="message">The message to be shown</param>
    /// <param name="type">The type of message</param>
    public virtual void Output(string message, Type type = Type.Info) {
      // Null or empty text shows no dialog at all, so callers can pass optional messages without
      // checking them.
      if( string.IsNullOrEmpty(message) ) { return; }

      // Only Error gets the error box; Info and Warning both use the plain message box.
      if( type == Type.Error ) {
        Library.ShowError(message, DialogTitle);

      } else {
        Library.ShowMessage(message, DialogTitle);
      }
    }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Outputs the given IMessage instance to the UI.  If the message is null, then nothing is output.
    /// Calls the Output(string,Type) with the higher level pieces of the message object.
    /// </summary>
    /// <param name="message">The message to output</param>
    public virtual void Output(IMessage message) {
      if( message != null ) {
        Output(message.Text, message.Type);
      }
    }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Outputs the given log to the UI.
    /// </summary>
    /// <param name="log">The log of messages to output.</param>
    public virtual void Output(ILog log) {
      // Every log goes through the restriction dialog, even when it is empty or holds only Info
      // messages.
      ShowRestrictionDialog(log);
    }


    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Generates a prompt for the user to ask a yes/no question.
    /// </summary>
    /// <param name="message">The question to ask.</param>
    /// <returns>True is user selects "yes".  False otherwise.</returns>
    public virtual bool Prompt(string message) {
      // if the user selets "Yes" then proceed
      return (Library.ShowMessage(message, DialogTitle, ButtonConfiguration.YesNo) ==
        System.Windows.Forms.DialogResult.Yes);
    }

    // ----------------------------------------------------------------------------------------------------------------
    public virtual System.Windows.Forms.DialogResult Prompt(ILog log) {
      // Returns the dialog result rather than a bool, so callers compare it with DialogResult.Yes.
      return ShowRestrictionDialog(log, true);
    }

    /// <summary>
    /// Every message in the log becomes one row in the dialog, Info messages included; the message
    /// types only choose the dialog's severity. With isPrompt the dialog offers Yes/No and its
    /// result is returned, otherwise only OK.
    /// </summary>
    private System.Windows.Forms.DialogResult ShowRestrictionDialog(ILog log, bool isPrompt = false) {
      // determine the highest level warning for the messages that are in the log
      bool bHasError = false;
      bool bHasWarning = false;

      System.Collections.ArrayList restrictions = new System.Collections.ArrayList();

      foreach (var pair in log.Messages) {
        string key = pair.Item1;
        IMessage msg = pair.Item2;

        switch (msg.Type) {
        case Autodesk.DataManagement.Addin.Framework.Currency.Messaging.Type.Info:
          // do nothing, we only care about the higher level errors for the dialog
          break;
        case Autodesk.DataManagement.Addin.Framework.Currency.Messaging.Type.Warning:
          bHasWarning = true;
          break;
        case Autodesk.DataManagement.Addin.Framework.Currency.Messaging.Type.Error:
          bHasError = true;
          break;
        }

        // When the log has no keys the key column is filled with empty strings, so a null key from
        // Add(IMessage) never reaches the dialog while HasKey is false.
        restrictions.Add(
          new Restriction(
            log.HasKey ? key : string.Empty,
            msg.Text ));
      }

      // create the dialog box
      using (RestrictionsDialog dlg = new RestrictionsDialog(restrictions)) {
        // Any prompt is shown as Information whatever the messages hold; otherwise Error wins over
        // Warning, and Info-only logs fall back to Information.
        dlg.Type = isPrompt ? RestrictionsDialog.DialogType.Information :
          bHasError ? RestrictionsDialog.DialogType.Error :
          bHasWarning ? RestrictionsDialog.DialogType.Warning :
          RestrictionsDialog.DialogType.Information;

        dlg.ShowDetails = true;
        // The per-item list is shown only for keyed logs; an unkeyed log shows just the title and
        // summary.
        dlg.ItemsDisplay = log.HasKey;
        dlg.Buttons = isPrompt ? RestrictionsDialog.ButtonConfiguration.YesNo :
            RestrictionsDialog.ButtonConfiguration.OK;

        dlg.SetMessagesExplicit(log.Title, log.Summary, string.Empty, string.Empty);

        return dlg.ShowDialog();
      }
    }




  }


} // namespace
namespace Autodesk.DataManagement.Addin.Framework.Currency {
  /// <summary>
  /// Represents a Vault PropertyDef.
  /// <see cref="Autodesk.Connectivity.WebServices.PropDef"/>
  /// </summary>
  public class PropertyDefinition {

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Unique Id representing this property definition.
    /// </summary>
    public string Id { get; private set;  }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Display Name for this property definition.
    /// </summary>
    public string DisplayName { get; private set; }
    /// <summary>
    /// These properties have private setters and no constructor, so they can only be set inside
    /// this class.
    /// </summary>
    public DataType Type { get; private set; }

  } // class

} // namespace


namespace Autodesk.DataManagement.Addin.Framework.Currency {
  /// <summary>
  /// Source and Target have private setters and are never assigned here, so they stay null unless
  /// this class sets them.
  /// </summary>
  public class PropertyMapping {


    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Get the source property.
    /// </summary>
    public PropertyDefinition Source { get; private set; }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Get the target property.
    /// </summary>
    public PropertyDefinition Target { get; private set; }
  }
} // namespace
namespace Autodesk.DataManagement.Addin.Framework.Currency {
  // ------------------------------------------------------------------------------------------------------------------
  public class ComponentProperty {

    // ----------------------------------------------------------------------------------------------------------------
    public ComponentProperty(string moniker, object value, bool createNew) {
      // No argument is checked; a null moniker or value is stored as given.
      Moniker = moniker;
      Value = value;
      CreateNew = createNew;
    }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Unique identifier (moniker) that maps properties from their respective sources/targets.
    /// </summary>
    public string Moniker { get; }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Represents the property value on the component.
    /// </summary>
    public object Value { get; }

    // ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Boolean denoting whether or not the property is custom defined.
    /// </summary>
    public bool CreateNew { get; }
  } // class
} // namespace



namespace Autodesk.DataManagement.Addin.Framework.Currency {
  /// <summary>
  /// dateOnly is only stored; nothing here changes or trims the time part of the value.
  /// </summary>
  public class DateTimeComponentProperty : ComponentProperty {
    public DateTimeComponentProperty(string moniker, System.DateTime value, bool createNew, bool dateOnly) 
      : base (moniker, value, createNew) {
      // The base Value is hidden by a new DateTime property, so code holding this as a
      // ComponentProperty reads the boxed copy passed to the base constructor and code holding the
      // derived type reads this one. Both are set from the same argument, so they start equal.
      Value = value;
      DateOnly = dateOnly;
    }

    // ----------------------------------------------------------------------------------------------------------------
    public bool DateOnly{ get; }

    // ----------------------------------------------------------------------------------------------------------------
    public new System.DateTime Value { get;}
  }
} // namespace
