using System;
using System.Xml;
using System.IO;

namespace Autodesk.Civil.RalroNor
{
  public class BelretecObjectDataFileParser
  {
    #region Constructor, Flush

    /// <summary>
    /// Constructor, which reads the xml in a memory nodded object
    /// </summary>
    /// <param name="fileName">xml file containing existing data</param>
    /// <exception>throws System.IO.FileNotFoundException if fileName doesn't exist</exception>
    public BelretecObjectDataFileParser(String fileName)
    {
      // Checked up front so a missing file throws, while any later read or parse failure is
      // swallowed.
      if (!System.IO.File.Exists(fileName))
      {
        throw new System.IO.FileNotFoundException(fileName + " doesn't exist.");
      } // if

      m_fileName = fileName;

      try
      {
        //Read the xml from the file
        using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(m_fileName))
        {
          // With no resolver, external entities and DTDs named in the file are not fetched while
          // reading.
          reader.XmlResolver = null;
          System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ProjectInfo));
          m_fileContent = (ProjectInfo)serializer.Deserialize(reader);
          reader.Close();
          // Set only after deserialization succeeds. A file that fails to parse leaves this false,
          // so every other method returns false or empty.
          m_isC3DXML = true;
        }
      }
      catch
      {
        m_fileContent = null;
      }

    }

    /// <summary>
    /// Serialize and save m_fileContent to the file m_fileName.
    /// </summary>
    /// <return>
    /// true[if outout file is successfully created at the specified location]
    /// false[if something went wrong.]
    /// </return>
    public bool Flush()
    {
      // Nothing was loaded, so the file on disk is left untouched.
      if (!m_isC3DXML)
      {
        return false;
      }

      bool isSuccess = true;
      try
      {
        // Create an XmlSerializer for the ProjectInfo class.
        System.Xml.Serialization.XmlSerializer serializer =
                  new System.Xml.Serialization.XmlSerializer(typeof(ProjectInfo));
        // don't print the namespaces
        System.Xml.Serialization.XmlSerializerNamespaces ns =
                  new System.Xml.Serialization.XmlSerializerNamespaces();
        // An empty prefix-to-namespace pair keeps the serializer from adding its default xsi and
        // xsd declarations to the root element.
        ns.Add("", "");

        // Writing to the file is required for this application.
        // Create a FileStream to write with.
        Stream writer = new FileStream(m_fileName, FileMode.Create);

        // Serialize info to file.
        serializer.Serialize(writer, m_fileContent, ns);

        // Close the file.
        writer.Close();
      }
      catch
      {
        isSuccess = false;
      }

      return isSuccess;
    }

    #endregion Constructor, Flush

    #region SetPropertyValue, GetPropertyValue

    /// <summary>
    /// SetPropertyValue( )
    ///</summary>
    /// <param name = "propName">the name of the property as string</param>
    /// <param name = "propVal">the value of the property as string</param>
    /// <return>returns[true[bool] if value is successfully set, otherwise false[bool]]
    ///</return > 
    public Boolean SetPropertyValue(String propName, String propVal)
    {
      if (!m_isC3DXML)
      {
        return false;
      }

      bool isSuccess = true;
      try
      {
        // Only these two names are writable. Any other name changes nothing and still returns
        // true.
        if (propName == "BelretecSourceDrawing")
        {
          // Always edits the first Items, Shortcut, Criteria and File entry. A missing array or
          // entry throws and is reported as false.
          m_fileContent.Items[0].Shortcut[0].Criteria[0].File[0].name = propVal;
        }
        else if (propName == "BelretecParentXMLFilename")
        {
          m_fileContent.Items[0].Shortcut[0].Criteria[0].Vault[0].parentXMLFilename = propVal;
        }
      }
      catch
      {
        isSuccess = false;
      }
      return isSuccess;


    }

    /// <summary>
    /// GetPropertyValue( )
    ///</summary>
    /// <param name = "propName">the name of the property as string</param>
    /// <return>returns[a string containing the value if property found, otherwise a string containing an empty message]
    ///</return > 
    public String GetPropertyValue(String propName)
    {
      if (!m_isC3DXML)
      {
        return string.Empty;
      }

      // Every lookup reads only the first entry at each level. A missing element or attribute
      // lands in the catch and yields an empty string.
      try
      {
        if (propName == "BelretecShortcutName")
        {
          return m_fileContent.Items[0].Shortcut[0].name;

        }
        else if (propName == "BelretecObjectName")
        {
          return m_fileContent.Items[0].Shortcut[0].Criteria[0].Object[0].name;
        }
        else if (propName == "BelretecObjectHandleLow")
        {
          // Reads handleLow as decimal and returns lowercase hex padded to at least three digits,
          // e.g. "42" gives "2a" and then "02a". A non-numeric value throws and yields empty.
          return Convert.ToString(int.Parse(m_fileContent.Items[0].Shortcut[0].Criteria[0].Object[0].handleLow), 
            16).PadLeft(3, '0');
        }
        else if (propName == "BelretecObjectHandle")
        {
          // Same value as BelretecObjectHandleLow. handleHigh is not combined in.
          return Convert.ToString(int.Parse(m_fileContent.Items[0].Shortcut[0].Criteria[0].Object[0].handleLow), 
            16).PadLeft(3, '0');
        } // if
        else if (propName == "BelretecObjectHandleHigh")
        {
          // Returned as stored, with no hex conversion.
          return m_fileContent.Items[0].Shortcut[0].Criteria[0].Object[0].handleHigh;
        }
        else if (propName == "BelretecObjectHandleType")
        {
          return m_fileContent.Items[0].Shortcut[0].Criteria[0].Object[0].type;
        }
        else if (propName == "BelretecObjectDesc")
        {
          return m_fileContent.Items[0].Shortcut[0].Criteria[0].Vault[0].objectDescription;
        }
        else if (propName == "BelretecSourceDrawing")
        {
          return m_fileContent.Items[0].Shortcut[0].Criteria[0].File[0].name;
        }
        else if (propName == "BelretecParentXMLFilename")
        {
          return m_fileContent.Items[0].Shortcut[0].Criteria[0].Vault[0].parentXMLFilename;
        }
        else if (propName == "BelretecVisable")
        {
          return m_fileContent.Items[0].Shortcut[0].Criteria[0].Object[0].visable;
        }
        else
        {
          return string.Empty;
        }
      }
      catch
      {
        return string.Empty;
      }
    } // GetPropertyValue

    public bool IsC3DXML()
    {
      return m_isC3DXML;
    }

    #endregion SetPropertyValue, GetPropertyValue

    #region Local members

    private ProjectInfo m_fileContent;
    private string m_fileName;
    private Boolean m_isC3DXML;

    #endregion Local members
  }
}
