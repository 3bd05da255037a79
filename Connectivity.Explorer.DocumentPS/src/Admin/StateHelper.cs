/*
 * Carries one state's id, name, description and display color as a serializable value object;
 * every value arrives through the constructor and can later be replaced through its property
 * setter.
 */
using System;
using System.Drawing;
namespace Connectivity.Explorer.DocumentPS.Admin
{
  [Serializable]
	public class StateHelper
	{
    private string m_stateName = string.Empty;
    private string m_stateDescription = string.Empty;
    private Color m_stateColor = Color.Empty;
    private long m_Id;

    #region Properties 
    public string StateDescription
    {
      get { return m_stateDescription; }
      set { m_stateDescription = value; }
    }
    public string StateName
    { 
      get { return m_stateName; }
      set { m_stateName = value; }
    }

    public Color StateColor
    { 
      get { return m_stateColor; }
      set { m_stateColor = value; }
    }

    public long StateId
    { 
      get { return m_Id; }
      set { m_Id = value; }
    }

    #endregion Properties


    /// <summary>
    /// Stores the arguments unchanged, so a null name or description stays null despite the
    /// empty-string field initializers.
    /// </summary>
    public StateHelper (long id, string name, string description, Color color)
    {
      m_Id = id;
      m_stateName = name;
      m_stateDescription = description;
      m_stateColor = color;
    }
  }
}
