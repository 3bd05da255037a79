using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Displays the workflow status diagram of a change order.
    /// </summary>
    public class COStatusControl : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Designer container, disposed in Dispose only when it is non-null; InitializeComponent
        /// never assigns it, so it stays null unless designer-generated code later adds components.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// The horizontal position of the status diagram.
        /// </summary>
        private int m_statusDiagramXPos = 0;

        /// <summary>
        /// The vertical position of the status diagram.
        /// </summary>
        private int m_statusDiagramYPos = 0;

        /// <summary>
        /// indicates whether the mouse has focused on an activity and the set up a tool tip
        /// </summary>
        private bool m_bToolTipSet = false;

        /// <summary>
        /// ChangeOrder object that needs to be displayed
        /// </summary>
        private ChangeOrder m_changeOrder;

        /// <summary>
        /// Activity History for the ChangeOrder
        /// </summary>
        private List<ActivityHistory> m_activityHistoryList;

        /// <summary>
        /// ComponentMode whether the form is in create mode or edit/view mode.
        /// </summary>
        private ComponentMode m_mode;

        /// <summary>
        /// The workflow diagram currently being built.
        /// </summary>
        private WorkflowStateDiagram m_diagram = new WorkflowStateDiagram();

        /// <summary>
        /// The map of generated workflow diagrams.
        /// </summary>
        private Dictionary<string, WorkflowStateDiagram> m_workflowNameToDiagramMap = new Dictionary<string, WorkflowStateDiagram>();

        /// <summary>
        /// The size of the diagram in pixels.
        /// </summary>
        private Size m_statusDiagramSize = new Size(1100, 600);

        /// <summary>
        /// The scale to resize the status diagram.
        /// </summary>
        private double m_scale = 0.8;

        /// <summary>
        /// The current tool tip
        /// </summary>
        private ToolTip m_toolTip = new ToolTip();

        /// <summary>
        /// The state id of the state that the mouse has focused on.
        /// </summary>
        private long m_currentStateId = -1;

        /// <summary>
        /// The info about customizations to the ECO workflow.
        /// </summary>
        private WorkflowInfo m_info;

        public COStatusControl()
        {
            //
            // Required designer support
            //
            InitializeComponent();

            // set up default tool tip values
            m_toolTip.AutoPopDelay = 5000;
            // The delays are in milliseconds: the tip waits 1000 ms of hovering before it appears,
            // stays up for 5000 ms, and takes 500 ms to reappear when the pointer moves to another
            // spot.
            m_toolTip.InitialDelay = 1000;
            m_toolTip.ReshowDelay = 500;
        }

        /// <summary>
        /// Sets the ChangeOrder.
        /// </summary>
        public ChangeOrder ChangeOrder
        {
            // Write-only: the control keeps the reference and never copies it. Populate, Paint,
            // MouseMove and MouseDown all dereference m_changeOrder, so this must be set before
            // the control is populated or first painted.
            set
            {
                // Populate later writes a default workflow back into this same object when it has
                // none, so the caller's change order is changed in place.
                m_changeOrder = value;
            }
        }


        /// <summary>
        /// Draws the workflow diagram specified.
        /// </summary>
        /// <param name="wf">The workflow</param>
        public void DrawDiagrams(Workflow wf)
        {
            // m_info is fetched before the switch because every Draw method asks it for state and
            // activity display names. It is fetched again on each call, but a diagram that is
            // already cached is not rebuilt, so a cached diagram keeps the names from its first
            // build while later tool-tip and dialog lookups use the fresh m_info.
            m_info = COServices.Instance.GetWorkflowInfo(ConnectionManager.Instance.Connection, wf.Id);

            // The workflow is matched by its exact name. A name not listed here builds nothing, so
            // no map entry exists for it, and Populate and Paint then leave the control blank.
            switch (wf.Name)
            {
                case "PS4 Change Order":
                    DrawPS4Diagram();
                    break;
                case "PS5 Change Order":
                    DrawPS5Diagram();
                    break;
                // PS6 and PS7 share one layout; DrawPS6Diagram registers the same diagram object
                // under both names.
                case "PS6 Change Order":
                case "PS7 Change Order":
                    DrawPS6Diagram();
                    break;
                // The checker variants likewise share one layout, registered under both names by
                // DrawPS6CheckDiagram.
                case "PS6 Change Order Checker":
                case "PS7 Change Order Checker":
                    DrawPS6CheckDiagram();
                    break;
            }
        }

        /// <summary>
        /// Builds or reuses the diagram for the change order's workflow and sets which state is
        /// highlighted. It expects the ChangeOrder property to have been set already; when it
        /// finishes it requests a repaint, and that repaint does the actual drawing.
        /// </summary>
        public void Populate(ComponentMode mode)
        {
            // The mode is stored before DrawDiagrams runs because the Draw methods read m_mode to
            // decide whether to add the click-hint legend, and the mouse handlers read it to
            // decide whether to react at all.
            m_mode = mode;

            // Get the default PS4 workflow and add it to the map if it doesn't exist
            Workflow wf = null;

            //Populate Default change order with default workflow
            if (m_changeOrder.Workflow == null)
            {
                // The default workflow is written into the change order itself, so later calls to
                // Paint and MouseMove find a non-null Workflow and use the same name as this
                // method.
                m_changeOrder.Workflow = COServices.Instance.GetDefaultWorkflow(ConnectionManager.Instance.Connection);
            }
            wf = m_changeOrder.Workflow;

            // Builds the layout only when it is not already cached. The ContainsKey check that
            // follows is how a workflow with an unknown name is detected, since DrawDiagrams
            // builds nothing for it.
            DrawDiagrams(wf);

            // if we couldn't find a matching diagram, blank out the control and bail.
            if (!m_workflowNameToDiagramMap.ContainsKey(wf.Name))
            {
                // The invalidate still repaints: Paint finds no map entry for this name and draws
                // nothing, leaving only the background. The history list and highlighted state are
                // left untouched.
                Invalidate();
                return;
            }

            //
            // if we are in create mode don't query for activity history
            //
            if (mode == ComponentMode.NEW_MODE)
            {
                // State id 0 is the start/Create box in every layout, so a new change order shows
                // the start state highlighted. This branch does not load the history, so
                // m_activityHistoryList keeps any earlier value or stays null; the mouse handlers
                // skip create mode, so they never read it then.
                m_workflowNameToDiagramMap[wf.Name].HighlightedStateID = 0; //We need to initialize highlighted state id for create mode too..
            }
            //
            // we are in edit/view mode
            //
            else
            {
                // initialized the current state
                m_workflowNameToDiagramMap[m_changeOrder.Workflow.Name].HighlightedStateID = GetStateIdFromStateName(m_changeOrder.StateName);

                // The history is loaded only in edit/view mode. MouseMove scans it to decide
                // whether a hovered state earns a tool tip, and MouseDown passes it to the summary
                // dialog.
                m_activityHistoryList = COServices.Instance.GetChangeOrderActivityHistory(ConnectionManager.Instance.Connection, m_changeOrder.Id);
            }

            // do a repaint
            Invalidate();

            // Logged only on the full path; the early return for an unknown workflow skips this
            // message.
            PerformanceLoggingUtil.LogPerformanceMessage("COStatusControl_Populate_Finished");
        }

        #region Draw Method

        /// <summary>
        /// Hard code the diagram for lifecycle PS5 Change Order.
        /// </summary>
        public void DrawPS5Diagram()
        {
            //Draw only once per session, as workflows never change..
            if (m_workflowNameToDiagramMap.ContainsKey("PS5 Change Order"))
            {
                // The cache check runs before m_diagram is replaced, so a second call leaves both
                // the cached diagram and the current m_diagram alone.
                return;
            }

            //
            // clear out the diagram (we may be switching between new and existing ECOs)
            //
            m_diagram = new WorkflowStateDiagram();

            // Positions below are written in a 1100x600 unscaled design space and multiplied by
            // m_scale (0.8) when placed, so a default state box becomes (int)(110*0.8)=88 by
            // (int)(80*0.8)=64 pixels.
            String stateName;
            int defaultStateWidth = (int)(110 * m_scale);       //Standard State width
            int defaultStateHeight = (int)(80 * m_scale);       //Standard State height
            Graphics graphics = CreateGraphics();
            // The base font size of 8 is divided by the DPI ratio and truncated: at 96 DPI it
            // stays 8, at 120 DPI it is 8/1.25=6.4, giving 6, and at 144 DPI it is 5. The Graphics
            // object is disposed at once, since it is only needed to read DpiX.
            int fontSize = (int)(8 / (graphics.DpiX / 96f));    //Standard Font size
            graphics.Dispose();

            // draw the diagram in a canvas size of 1100x600 pixels, when
            // origion is at (0,0)
            m_diagram.CanvasSize = m_statusDiagramSize;

            // clickedPoint is reused as the placement position of every object added. Each object
            // sets X and Y again and then scales them, so no value carries over from one object to
            // the next.
            List<Point> points = new List<Point>();
            Point clickedPoint = new Point();

            // offset the status diagram when draw the graph objects
            Point offset = new Point();
            // The offset shifts the whole layout inside the canvas. Adding it before scaling means
            // it is scaled too: an X of 105 becomes (105+30)*0.8=108.
            offset.X = 30;
            offset.Y = 90;

            //
            // the start state
            //
            StateGraphicObject state;

            //A start state is undefined in the vault. So don't use m_info
            string startStateName = Resource.IDS_STATUS_CREATE_STATE;

            // The start state uses the Create resource caption rather than m_info, with a box
            // (int)(100*0.8)=80 by (int)(95*0.8)=76. Its id is set to 0 below, so it matches
            // HighlightedStateID 0 in create mode and GetStateNameFromStateID(0), which gives
            // "Create".
            StartStateGraphicObject s1 = new StartStateGraphicObject(
                new Point(-8, -7), new Point(-1, -7), (int)(100 * m_scale), (int)(95 * m_scale), startStateName);

            s1.FontSize = fontSize;
            // The start box is placed at ((30-15)*0.8, (90-5)*0.8) = (12, 68).
            clickedPoint.X = offset.X - 15;
            clickedPoint.Y = offset.Y - 5;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);


            s1.StateID = 0;
            m_diagram.AddGraphicObject(s1, clickedPoint);


            //
            // State 1
            //			
            points.Add(new Point(0, 0));
            // A closed five-point outline (0,0)-(0,64)-(88,64)-(88,0)-(0,0) at the scaled size.
            // The list is cleared only after the last state is added, so every state in this
            // layout gets this same rectangle outline.
            points.Add(new Point(0, defaultStateHeight));
            points.Add(new Point(defaultStateWidth, defaultStateHeight));
            points.Add(new Point(defaultStateWidth, 0));
            points.Add(new Point(0, 0));

            // The canonical state name is passed to StateDisplayName, so customised names from the
            // workflow info are shown, in upper case. The numeric id passed to the constructor
            // must match GetStateIdFromStateName for highlighting and hit-testing to line up.
            stateName = m_info.StateDisplayName("Open");
            state = new StateGraphicObject(points, 1, stateName.ToUpper());
            state.FontSize = fontSize;
            // Open is placed at ((105+30)*0.8, (-5+90)*0.8) = (108, 68), so the box spans x 108 to
            // 196.
            clickedPoint.X = 105 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            m_diagram.AddGraphicObject(state, clickedPoint);


            //
            // State 2
            //
            stateName = m_info.StateDisplayName("Submitted");
            // Submitted sits 235 design units to the right of Open; each following box on the top
            // row (Final Approval at 575, Approved at 810) keeps the same spacing.
            state = new StateGraphicObject(points, 2, stateName.ToUpper());
            clickedPoint.X = 340 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 3
            //
            stateName = m_info.StateDisplayName("Final Approval");
            state = new StateGraphicObject(points, 3, stateName.ToUpper());
            clickedPoint.X = 575 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 6
            //
            stateName = m_info.StateDisplayName("Rejected");
            // Rejected is the first box below the main row, under Submitted: x 340, y 120+90=210,
            // so after scaling (296, 168).
            state = new StateGraphicObject(points, 6, stateName.ToUpper());
            clickedPoint.X = 340 + offset.X;
            clickedPoint.Y = 120 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 4
            //
            stateName = m_info.StateDisplayName("Approved");
            state = new StateGraphicObject(points, 4, stateName.ToUpper());
            clickedPoint.X = 810 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 7
            //
            stateName = m_info.StateDisplayName("Cancelled");
            // Cancelled sits under Rejected at design y 255, the bottom of the middle column. The
            // Cancel transitions added later drop down into it.
            state = new StateGraphicObject(points, 7, stateName.ToUpper());
            clickedPoint.X = 340 + offset.X;
            clickedPoint.Y = 255 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 5
            //
            stateName = m_info.StateDisplayName("Closed");
            // Closed sits under Approved at design y 180, and the Set Effectivity transition
            // connects the two vertically.
            state = new StateGraphicObject(points, 5, stateName.ToUpper());
            clickedPoint.X = 810 + offset.X;
            clickedPoint.Y = 180 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // Link from the start state
            //
            points.Clear();
            // The start link runs from the start box into Open. Its end point (int)(29*0.8)=23 and
            // its empty label mean it draws as a bare arrow with no text.
            points.Add(new Point(0, 0)); //Start
            points.Add(new Point((int)(29 * m_scale), 0)); //Next point to link
            string activityName;
            // The label point here includes the offset and is scaled, giving (42*0.8, 70*0.8) =
            // (33, 56), even though the label carries no text.
            Point labelPosition = new Point(12 + offset.X, offset.Y - 20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            TransitionGraphicObject act1 = new TransitionGraphicObject(points, labelPosition, string.Empty);

            clickedPoint.X = 75 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Submit activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            // A horizontal arrow (int)(122*0.8)=97 pixels long. Placed at (217+30)*0.8=197 (from
            // 197.6), it runs from x 197 to 294, just past Open's right edge at 196 and ending
            // before Submitted's left edge at (340+30)*0.8=296.
            points.Add(new Point((int)(122 * m_scale), 0));
            activityName = m_info.ActivityDisplayName("Submit");
            // AdjustTextPosition centres the label relative to one laid out for a six-character
            // name at x 30. For the default "Submit" the length is 6 and the label stays at 30,
            // then becomes 24 after scaling.
            labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 217 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Submit activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            activityName = m_info.ActivityDisplayName("Submit");
            // This second arrow also uses the Submit display name but is placed at design x 452,
            // between Submitted and Final Approval, so it stands for the move from Submitted to
            // Final Approval.
            labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 452 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Approve activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            activityName = m_info.ActivityDisplayName("Approve");
            // The Approve label is laid out for a seven-character name at x 22. A nine-character
            // custom name gives delta (7-9)/2 = -1, so the label starts at 21 before scaling.
            labelPosition = new Point(AdjustTextPosition(22, 7, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            // The arrow starts at design x 687, to the right of Final Approval, and points toward
            // Approved.
            clickedPoint.X = 687 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Withdraw activity
            //
            points.Clear();
            // The points run from the right end back to the left, forming an upside-down U above
            // the top row: up from (188,16), across to (0,0), and down to (0,16) after scaling.
            // This suggests the arrow leads from the right-hand box back to the left-hand one.
            points.Add(new Point((int)(235 * m_scale), (int)(20 * m_scale)));
            points.Add(new Point((int)(235 * m_scale), 0));
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(20 * m_scale)));
            activityName = m_info.ActivityDisplayName("Withdraw");

            // The Withdraw label is laid out for a 25-character string at x 62, so a short name
            // moves right. "Withdraw" has 8 characters, giving delta (25-8)/2 = 8 and an unscaled
            // x of 70.
            labelPosition = new Point(AdjustTextPosition(62, 25, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 160 + offset.X;
            clickedPoint.Y = -26 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Force Approve activity
            //
            points.Clear();
            // A taller bracket (50 design units high) that spans (int)(727*0.8)=581 pixels. It is
            // placed higher (y -56) than Withdraw (y -26), so the two overhead arrows do not
            // overlap.
            points.Add(new Point(0, (int)(50 * m_scale)));
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(727 * m_scale), 0));
            points.Add(new Point((int)(727 * m_scale), (int)(50 * m_scale)));
            activityName = m_info.ActivityDisplayName("Force Approve");

            labelPosition = new Point(AdjustTextPosition(278, 7, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 140 + offset.X;
            clickedPoint.Y = -56 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Set Effectivity activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(102 * m_scale)));

            // The label point is scaled when it is built and scaled again on the next two lines,
            // so (5, 42) ends at ((int)(4*0.8), (int)(33*0.8)) = (3, 26) relative to the arrow.
            labelPosition = new Point((int)(5 * m_scale), (int)(42 * m_scale));
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Set Effectivity"));

            // The vertical arrow drops 81 pixels ((int)(102*0.8)) from below Approved toward
            // Closed. Its x of 867 is about the middle of the Approved box (810 to 920 in design
            // units).
            clickedPoint.X = 867 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Rej activity
            //
            points.Clear();
            // The path starts at the right and ends at the left: down 65 pixels and then left 142,
            // leading from below Final Approval across into the right side of Rejected.
            points.Add(new Point((int)(178 * m_scale), 0));
            points.Add(new Point((int)(178 * m_scale), (int)(82 * m_scale)));
            points.Add(new Point(0, (int)(82 * m_scale)));
            activityName = m_info.ActivityDisplayName("Reject");

            // The label is centred against a six-character layout at x 53 and sits at design y 62,
            // near the bottom leg of the path, then is scaled.
            labelPosition = new Point(AdjustTextPosition(53, 6, activityName.Length), 62);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Reject"));

            clickedPoint.X = 452 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // ReOpen activity
            //
            points.Clear();
            activityName = m_info.ActivityDisplayName("Re-Open");
            // Re-Open's points run from the bottom right up to the top left
            // (181,83)->(0,83)->(0,0), leading from Rejected's left side back up into the bottom
            // of Open.
            labelPosition = new Point(AdjustTextPosition(40, 7, activityName.Length), 63);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            points.Add(new Point((int)(181 * m_scale), (int)(83 * m_scale)));
            points.Add(new Point(0, (int)(83 * m_scale)));
            points.Add(new Point(0, 0));
            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Re-Open"));

            clickedPoint.X = 158 + offset.X;
            clickedPoint.Y = 76 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Any Status) to Cancelled
            //
            points.Clear();
            // The short vertical arrow at x 395 drops from Rejected's bottom into Cancelled, the
            // "any status" cancel path.
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(52 * m_scale)));

            labelPosition = new Point((int)(5 * m_scale), (int)(15 * m_scale));
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);


            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Cancel"));

            clickedPoint.X = 395 + offset.X;
            clickedPoint.Y = 202 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Final Approval) to Cancelled
            //
            points.Clear();
            // This path goes from below the start/Open area down 174 pixels ((int)(218*0.8)) and
            // then right 167 ((int)(209*0.8)) into Cancelled's left side. It is a second Cancel
            // arrow with its label near the bottom leg at design y 198.
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(218 * m_scale)));
            points.Add(new Point((int)(209 * m_scale), (int)(218 * m_scale)));
            activityName = m_info.ActivityDisplayName("Cancel");
            labelPosition = new Point(AdjustTextPosition(68, 6, activityName.Length), 198);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 130 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);


            //
            // State diagram legend
            //
            points.Clear();

            // The click-hint legend is added only outside create mode. Because the finished
            // diagram is cached by workflow name, whether the legend is present depends on m_mode
            // at the time this method first runs for this control instance.
            if (m_mode != ComponentMode.NEW_MODE)
            {
                //
                // Just a label, we don't add state to the diagram 
                //
                stateName = Resource.IDS_STATUS_CLICK_MSG;

                TextGraphicObject stateDiagramLegend = new TextGraphicObject(new Point(0, 0), stateName);
                // The legend is centred against a 47-character layout at x 336. A 37-character
                // message, for example, gives delta 5, so X = (341+30)*0.8 = 296 (from 296.8).
                clickedPoint.X = AdjustTextPosition(336, 47, stateName.Length) + offset.X;
                clickedPoint.Y = 360 + offset.Y;
                clickedPoint.X = (int)(clickedPoint.X * m_scale);
                clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

                stateDiagramLegend.FontSize = fontSize;
                m_diagram.AddGraphicObject(stateDiagramLegend, clickedPoint);
            }
            // Dictionary.Add throws on a duplicate key. The ContainsKey check at the top of the
            // method keeps this from being reached a second time for this name.
            m_workflowNameToDiagramMap.Add("PS5 Change Order", m_diagram);

        }//draw ps5 diagram 

        /// <summary>
        /// hard code the diagram for lifecycle PS6 Change Order Checker.
        /// </summary>
        public void DrawPS6CheckDiagram()
        {
            //Draw only once per session, as workflows never change..
            if (m_workflowNameToDiagramMap.ContainsKey("PS6 Change Order Checker") && m_workflowNameToDiagramMap.ContainsKey("PS7 Change Order Checker"))
            {
                // It returns only when both names are already cached, because this method always
                // registers the diagram under both names together.
                return;
            }

            //
            // clear out the diagram (we may be switching between new and existing ECOs)
            //
            m_diagram = new WorkflowStateDiagram();

            String stateName;
            int defaultStateWidth = (int)(110 * m_scale);       //Standard State width
            int defaultStateHeight = (int)(80 * m_scale);       //Standard State height
            Graphics graphics = CreateGraphics();
            int fontSize = (int)(8 / (graphics.DpiX / 96f));    //Standard Font size
            graphics.Dispose();
            // draw the diagram in a canvas size of 1100x600 pixels, when
            // origion is at (0,0)
            m_diagram.CanvasSize = m_statusDiagramSize;

            List<Point> points = new List<Point>();
            Point clickedPoint = new Point();

            // offset the status diagram when draw the graph objects
            Point offset = new Point();
            // The checker layout has an extra Check box on the top row, so it runs wider. The
            // offset of 53 together with the shifted positions keeps the rightmost boxes inside
            // the 1100-pixel canvas: Approved ends at (1135+53)*0.8+88 = 1038.
            offset.X = 53;      //PS6 Check is longer than PS5
            offset.Y = 90;

            //
            // State 0
            //
            points.Add(new Point(0, 0));
            points.Add(new Point(0, defaultStateHeight));
            points.Add(new Point(defaultStateWidth, defaultStateHeight));
            points.Add(new Point(defaultStateWidth, 0));
            points.Add(new Point(0, 0));

            // Unlike PS5, the start box here is an ordinary state box whose caption comes from
            // m_info's "Create" display name. Its id of 0 keeps it consistent with create-mode
            // highlighting and with GetStateNameFromStateID(0).
            StateGraphicObject state = new StateGraphicObject(points, 0, m_info.StateDisplayName("Create").ToUpper());

            state.FontSize = fontSize;
            // Placed at ((53-38)*0.8, (90-5)*0.8) = (12, 68), the same screen spot as the PS5
            // start state despite the larger offset.
            clickedPoint.X = offset.X - 38;
            clickedPoint.Y = offset.Y - 5;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 1
            //
            state = new StateGraphicObject(points, 1, m_info.StateDisplayName("Open").ToUpper());

            state.FontSize = fontSize;
            clickedPoint.X = 198 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            m_diagram.AddGraphicObject(state, clickedPoint);


            //
            // State 2
            //
            state = new StateGraphicObject(points, 2, m_info.StateDisplayName("Submitted").ToUpper());
            clickedPoint.X = 433 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 8
            //
            state = new StateGraphicObject(points, 8, m_info.StateDisplayName("Check").ToUpper());
            // Check (id 8) is inserted between Submitted and Final Approval, pushing Final
            // Approval to 900 and Approved to 1135. Id 8 is the value GetStateIdFromStateName
            // returns for "Check".
            clickedPoint.X = 668 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 3
            //
            state = new StateGraphicObject(points, 3, m_info.StateDisplayName("Final Approval").ToUpper());
            clickedPoint.X = 900 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 6
            //
            state = new StateGraphicObject(points, 6, m_info.StateDisplayName("Rejected").ToUpper());

            clickedPoint.X = 433 + offset.X;
            clickedPoint.Y = 120 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 4
            //
            state = new StateGraphicObject(points, 4, m_info.StateDisplayName("Approved").ToUpper());
            clickedPoint.X = 1135 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 7
            //
            state = new StateGraphicObject(points, 7, m_info.StateDisplayName("Cancelled").ToUpper());
            clickedPoint.X = 433 + offset.X;
            clickedPoint.Y = 255 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 5
            //
            state = new StateGraphicObject(points, 5, m_info.StateDisplayName("Closed").ToUpper());
            clickedPoint.X = 1135 + offset.X;
            clickedPoint.Y = 180 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);


            //
            // Submit To Open activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            // The first arrow runs from the Create box into Open and carries the "Submit To Open"
            // activity name, where the PS5 layout draws an unlabelled link.
            string activityName = m_info.ActivityDisplayName("Submit To Open");
            Point labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            TransitionGraphicObject act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 75 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Submit activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            activityName = m_info.ActivityDisplayName("Submit");
            labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 310 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Submit for check activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            // This arrow runs from Submitted into Check. Its label is centred against a
            // six-character layout, so the 16-character default "Submit For Check" gives delta
            // (6-16)/2 = -5 and starts at 25 before scaling.
            activityName = m_info.ActivityDisplayName("Submit For Check");
            labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 545 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Approve checker activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            // The Check-to-Final Approval arrow. A 26-character name against the seven-character
            // layout gives delta -9 (from -19/2 truncated toward zero), so the label starts at x
            // 13 before scaling.
            activityName = m_info.ActivityDisplayName("Approve For Final Approval");
            labelPosition = new Point(AdjustTextPosition(22, 7, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 777 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Approve activity 2
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            activityName = m_info.ActivityDisplayName("Approve");
            labelPosition = new Point(AdjustTextPosition(22, 7, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 1012 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // FT Approve activity
            //
            points.Clear();
            // The Fast Track Approve bracket starts above Check's left area (493+53) and spans
            // (int)(684*0.8)=547 pixels to the right, over Check and Final Approval toward
            // Approved.
            points.Add(new Point(0, (int)(20 * m_scale)));
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(684 * m_scale), 0));
            points.Add(new Point((int)(684 * m_scale), (int)(20 * m_scale)));
            activityName = m_info.ActivityDisplayName("Fast Track Approve");

            labelPosition = new Point(AdjustTextPosition(272, 19, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 493 + offset.X;
            clickedPoint.Y = -26 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Withdraw activity
            //
            points.Clear();
            points.Add(new Point((int)(225 * m_scale), (int)(20 * m_scale)));
            points.Add(new Point((int)(225 * m_scale), 0));
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(20 * m_scale)));
            activityName = m_info.ActivityDisplayName("Withdraw");

            labelPosition = new Point(AdjustTextPosition(62, 25, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 253 + offset.X;
            clickedPoint.Y = -26 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Force Approve activity
            //
            points.Clear();
            points.Add(new Point(0, (int)(50 * m_scale)));
            points.Add(new Point(0, 0));
            // The widest bracket, (int)(974*0.8)=779 pixels, spans from above Open to above
            // Approved, sitting highest at design y -56.
            points.Add(new Point((int)(974 * m_scale), 0));
            points.Add(new Point((int)(974 * m_scale), (int)(50 * m_scale)));
            activityName = m_info.ActivityDisplayName("Force Approve");

            labelPosition = new Point(AdjustTextPosition(394, 7, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 233 + offset.X;
            clickedPoint.Y = -56 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Set Effectivity activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(102 * m_scale)));

            labelPosition = new Point((int)(5 * m_scale), (int)(42 * m_scale));
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Set Effectivity"));

            // Set Effectivity drops from Approved to Closed at design x 1192+53=1245, so 996 after
            // scaling, about the middle of the Approved column.
            clickedPoint.X = 1192 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Rej checker activity
            //
            points.Clear();
            // The checker reject path runs 186 pixels ((int)(233*0.8)) to the left and dips 17
            // down and back up, from below Check back to below Submitted. It is then placed at
            // design y 77.
            points.Add(new Point((int)(233 * m_scale), 0));
            points.Add(new Point((int)(233 * m_scale), (int)(22 * m_scale)));
            points.Add(new Point(0, (int)(22 * m_scale)));
            points.Add(new Point(0, 0));
            activityName = m_info.ActivityDisplayName("Reject");

            // This label point is neither offset-adjusted nor scaled, so it stays (60, 0) relative
            // to the arrow.
            labelPosition = new Point(60, 0);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 490 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Rej activity
            //
            points.Clear();
            // The second Reject path is wider ((int)(410*0.8)=328 pixels) because it starts below
            // Final Approval, which sits further right in this layout, and ends at Rejected.
            points.Add(new Point((int)(410 * m_scale), 0));
            points.Add(new Point((int)(410 * m_scale), (int)(82 * m_scale)));
            points.Add(new Point(0, (int)(82 * m_scale)));
            activityName = m_info.ActivityDisplayName("Reject");

            labelPosition = new Point(AdjustTextPosition(53, 6, activityName.Length), 62);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Reject"));

            clickedPoint.X = 545 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // ReOpen activity
            //
            points.Clear();
            activityName = m_info.ActivityDisplayName("Re-Open");
            labelPosition = new Point(AdjustTextPosition(40, 7, activityName.Length), 63);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            points.Add(new Point((int)(181 * m_scale), (int)(83 * m_scale)));
            points.Add(new Point(0, (int)(83 * m_scale)));
            points.Add(new Point(0, 0));
            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Re-Open"));

            clickedPoint.X = 251 + offset.X;
            clickedPoint.Y = 76 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Any Status) to Cancelled
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(52 * m_scale)));
            labelPosition = new Point((int)(5 * m_scale), (int)(15 * m_scale));
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);


            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Cancel"));

            clickedPoint.X = 488 + offset.X;
            clickedPoint.Y = 202 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Final Approval) to Cancelled
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(218 * m_scale)));
            points.Add(new Point((int)(209 * m_scale), (int)(218 * m_scale)));
            activityName = m_info.ActivityDisplayName("Cancel");
            labelPosition = new Point(AdjustTextPosition(68, 6, activityName.Length), 198);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 223 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // State diagram legend
            //
            points.Clear();

            // As in the PS5 layout, the legend depends on m_mode during the first build only,
            // because the diagram is then cached under both checker names.
            if (m_mode != ComponentMode.NEW_MODE)
            {
                //
                // Just a label, we don't add state to the diagram 
                //
                stateName = Resource.IDS_STATUS_CLICK_MSG;

                TextGraphicObject stateDiagramLegend = new TextGraphicObject(new Point(0, 0), stateName);
                // The centring base is 498 instead of 336 because this layout is wider. With the
                // same 37-character example the result is (503+53)*0.8 = 444 (from 444.8).
                clickedPoint.X = AdjustTextPosition(498, 47, stateName.Length) + offset.X;
                clickedPoint.Y = 360 + offset.Y;
                clickedPoint.X = (int)(clickedPoint.X * m_scale);
                clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
                stateDiagramLegend.FontSize = fontSize;
                m_diagram.AddGraphicObject(stateDiagramLegend, clickedPoint);
            }
            // The same diagram object is stored under both names, so both workflows paint,
            // highlight and hit-test through one instance. HighlightedStateID set for one name
            // also shows for the other.
            m_workflowNameToDiagramMap.Add("PS6 Change Order Checker", m_diagram);
            m_workflowNameToDiagramMap.Add("PS7 Change Order Checker", m_diagram);

        }//draw ps6 check diagram 

        /// <summary>
        /// hard code the diagram for lifecycle PS6 Change Order.
        /// </summary>
        public void DrawPS6Diagram()
        {
            //Draw only once per session, as workflows never change..
            if (m_workflowNameToDiagramMap.ContainsKey("PS6 Change Order") && m_workflowNameToDiagramMap.ContainsKey("PS7 Change Order"))
            {
                // Both names are added together at the end, so checking both avoids a
                // duplicate-key exception from Dictionary.Add on a second call.
                return;
            }

            //
            // clear out the diagram (we may be switching between new and existing ECOs)
            //
            m_diagram = new WorkflowStateDiagram();

            String stateName;
            int defaultStateWidth = (int)(110 * m_scale);       //Standard State width
            int defaultStateHeight = (int)(80 * m_scale);       //Standard State height

            Graphics graphics = CreateGraphics();
            int fontSize = (int)(8 / (graphics.DpiX / 96f));
            graphics.Dispose();

            // draw the diagram in a canvas size of 1100x600 pixels, when
            // origion is at (0,0)
            m_diagram.CanvasSize = m_statusDiagramSize;

            List<Point> points = new List<Point>();
            Point clickedPoint = new Point();

            // offset the status diagram when draw the graph objects
            Point offset = new Point();
            // The same offset as the checker layout keeps the shared states (Create, Open,
            // Submitted, Rejected, Cancelled) at identical positions in both layouts. Final
            // Approval moves left to 668 because there is no Check box.
            offset.X = 53;
            offset.Y = 90;

            //
            // State 0
            //
            points.Add(new Point(0, 0));
            points.Add(new Point(0, defaultStateHeight));
            points.Add(new Point(defaultStateWidth, defaultStateHeight));
            points.Add(new Point(defaultStateWidth, 0));
            points.Add(new Point(0, 0));
            // The five-point outline built just above is shared by all eight state boxes; as
            // elsewhere it is cleared only after the last state.
            StateGraphicObject state = new StateGraphicObject(points, 0, m_info.StateDisplayName("Create").ToUpper());

            state.FontSize = fontSize;
            clickedPoint.X = offset.X - 38;
            clickedPoint.Y = offset.Y - 5;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 1
            //
            state = new StateGraphicObject(points, 1, m_info.StateDisplayName("Open").ToUpper());
            state.FontSize = fontSize;

            clickedPoint.X = 198 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 2
            //
            state = new StateGraphicObject(points, 2, m_info.StateDisplayName("Submitted").ToUpper());
            clickedPoint.X = 433 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 3
            //
            state = new StateGraphicObject(points, 3, m_info.StateDisplayName("Final Approval").ToUpper());

            // Final Approval takes the slot that Check holds in the checker layout, and Approved
            // and Closed move in to 903.
            clickedPoint.X = 668 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 6
            //
            state = new StateGraphicObject(points, 6, m_info.StateDisplayName("Rejected").ToUpper());

            clickedPoint.X = 433 + offset.X;
            clickedPoint.Y = 120 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 4
            //
            state = new StateGraphicObject(points, 4, m_info.StateDisplayName("Approved").ToUpper());

            clickedPoint.X = 903 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 7
            //
            state = new StateGraphicObject(points, 7, m_info.StateDisplayName("Cancelled").ToUpper());
            clickedPoint.X = 433 + offset.X;
            clickedPoint.Y = 255 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);


            //
            // State 5
            //
            state = new StateGraphicObject(points, 5, m_info.StateDisplayName("Closed").ToUpper());
            clickedPoint.X = 903 + offset.X;
            clickedPoint.Y = 180 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // SubmitTo activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            // Create-to-Open carries the "Submit To Open" name, as in the checker layout.
            string activityName = m_info.ActivityDisplayName("Submit To Open");
            Point labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            TransitionGraphicObject act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 75 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Submit activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            activityName = m_info.ActivityDisplayName("Submit");
            labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 310 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Submit activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            // This second Submit arrow, placed at design x 545, leads from Submitted to Final
            // Approval. Its label uses the same six-character centring as the first.
            activityName = m_info.ActivityDisplayName("Submit");
            labelPosition = new Point(AdjustTextPosition(30, 6, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 545 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Approve activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point((int)(122 * m_scale), 0));
            activityName = m_info.ActivityDisplayName("Approve");
            labelPosition = new Point(AdjustTextPosition(22, 7, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 780 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // FT Approve activity
            //
            points.Clear();
            points.Add(new Point(0, (int)(20 * m_scale)));
            points.Add(new Point(0, 0));
            // The Fast Track bracket is shorter here ((int)(452*0.8)=361 pixels) because it only
            // has to reach from Submitted over Final Approval toward Approved.
            points.Add(new Point((int)(452 * m_scale), 0));
            points.Add(new Point((int)(452 * m_scale), (int)(20 * m_scale)));
            activityName = m_info.ActivityDisplayName("Fast Track Approve");

            labelPosition = new Point(AdjustTextPosition(156, 19, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 493 + offset.X;
            clickedPoint.Y = -26 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Withdraw activity
            //
            points.Clear();
            points.Add(new Point((int)(225 * m_scale), (int)(20 * m_scale)));
            points.Add(new Point((int)(225 * m_scale), 0));
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(20 * m_scale)));
            activityName = m_info.ActivityDisplayName("Withdraw");

            labelPosition = new Point(AdjustTextPosition(62, 25, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 253 + offset.X;
            clickedPoint.Y = -26 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Force Approve activity
            //
            points.Clear();
            points.Add(new Point(0, (int)(50 * m_scale)));
            points.Add(new Point(0, 0));
            // The Force Approve bracket spans (int)(742*0.8)=593 pixels from above Open to above
            // Approved.
            points.Add(new Point((int)(742 * m_scale), 0));
            points.Add(new Point((int)(742 * m_scale), (int)(50 * m_scale)));
            activityName = m_info.ActivityDisplayName("Force Approve");

            labelPosition = new Point(AdjustTextPosition(278, 7, activityName.Length), -20);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 233 + offset.X;
            clickedPoint.Y = -56 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Set Effectivity activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(102 * m_scale)));

            labelPosition = new Point((int)(5 * m_scale), (int)(42 * m_scale));
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Set Effectivity"));

            // At (960+53)*0.8 = 810 (from 810.4), the arrow drops from Approved, which spans 764
            // to 852 after scaling, toward Closed.
            clickedPoint.X = 960 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Rej activity
            //
            points.Clear();
            points.Add(new Point((int)(178 * m_scale), 0));
            points.Add(new Point((int)(178 * m_scale), (int)(82 * m_scale)));
            points.Add(new Point(0, (int)(82 * m_scale)));
            activityName = m_info.ActivityDisplayName("Reject");

            labelPosition = new Point(AdjustTextPosition(53, 6, activityName.Length), 62);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Reject"));

            clickedPoint.X = 545 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // ReOpen activity
            //
            points.Clear();
            activityName = m_info.ActivityDisplayName("Re-Open");
            labelPosition = new Point(AdjustTextPosition(40, 7, activityName.Length), 63);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            points.Add(new Point((int)(181 * m_scale), (int)(83 * m_scale)));
            points.Add(new Point(0, (int)(83 * m_scale)));
            points.Add(new Point(0, 0));
            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Re-Open"));

            clickedPoint.X = 251 + offset.X;
            clickedPoint.Y = 76 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Any Status) to Cancelled
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(52 * m_scale)));
            labelPosition = new Point((int)(5 * m_scale), (int)(15 * m_scale));
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);


            act1 = new TransitionGraphicObject(points, labelPosition, m_info.ActivityDisplayName("Cancel"));

            clickedPoint.X = 488 + offset.X;
            clickedPoint.Y = 202 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Final Approval) to Cancelled
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, (int)(218 * m_scale)));
            points.Add(new Point((int)(209 * m_scale), (int)(218 * m_scale)));
            activityName = m_info.ActivityDisplayName("Cancel");
            labelPosition = new Point(AdjustTextPosition(68, 6, activityName.Length), 198);
            labelPosition.X = (int)(labelPosition.X * m_scale);
            labelPosition.Y = (int)(labelPosition.Y * m_scale);

            act1 = new TransitionGraphicObject(points, labelPosition, activityName);

            clickedPoint.X = 223 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            clickedPoint.X = (int)(clickedPoint.X * m_scale);
            clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // State diagram legend
            //
            points.Clear();

            if (m_mode != ComponentMode.NEW_MODE)
            {
                //
                // Just a label, we don't add state to the diagram 
                //
                stateName = Resource.IDS_STATUS_CLICK_MSG;

                TextGraphicObject stateDiagramLegend = new TextGraphicObject(new Point(0, 0), stateName);
                // The centring base is 382, between the PS5 and checker values. The 37-character
                // example gives (387+53)*0.8 = 352.
                clickedPoint.X = AdjustTextPosition(382, 47, stateName.Length) + offset.X;
                clickedPoint.Y = 360 + offset.Y;
                clickedPoint.X = (int)(clickedPoint.X * m_scale);
                clickedPoint.Y = (int)(clickedPoint.Y * m_scale);

                stateDiagramLegend.FontSize = fontSize;
                m_diagram.AddGraphicObject(stateDiagramLegend, clickedPoint);
            }
            // Registered under both PS6 and PS7 names as one shared instance, so
            // HighlightedStateID set for one also shows for the other.
            m_workflowNameToDiagramMap.Add("PS6 Change Order", m_diagram);
            m_workflowNameToDiagramMap.Add("PS7 Change Order", m_diagram);

        }//draw ps6 diagram 

        /// <summary>
        /// hard code the diagram for PS4 Change Order lifecycle.
        /// </summary>
        public void DrawPS4Diagram()
        {
            //Draw only once per session, as workflows never change..
            if (m_workflowNameToDiagramMap.ContainsKey("PS4 Change Order"))
            {
                // The PS4 layout below is placed in raw pixels: no coordinate or size in this
                // method is multiplied by m_scale, so it draws at full design size.
                return;
            }

            //
            // clear out the diagram (we may be switching between new and existing ECOs)
            //
            m_diagram = new WorkflowStateDiagram();

            String stateName;
            // draw the diagram in a canvas size of 1100x600 pixels, when
            // origion is at (0,0)
            Graphics graphics = CreateGraphics();
            // The DPI-based font size is worked out the same way as in the other layouts: 8 at 96
            // DPI, 6 at 120 DPI.
            int fontSize = (int)(8 / (graphics.DpiX / 96f));
            graphics.Dispose();
            // Canvas size is set after the font calculation here; the order does not matter,
            // because neither step reads the other.
            m_diagram.CanvasSize = m_statusDiagramSize;

            List<Point> points = new List<Point>();
            Point clickedPoint = new Point();

            // offset the status diagram when draw the graph objects
            Point offset = new Point();
            offset.X = 30;
            offset.Y = 90;

            //
            // the start state
            //
            StateGraphicObject state;

            //A start state is undefined in the vault. So don't use m_info
            string s = Resource.IDS_STATUS_CREATE_STATE;

            // The start box is 85x80 raw pixels with the Create resource caption. Its id is set to
            // 0 below so create mode highlights it.
            StartStateGraphicObject startState = new StartStateGraphicObject(
                new Point(0, 0), new Point(0, -10), 85, 80, s);

            // Placed at (15, 85) unscaled.
            clickedPoint.X = offset.X - 15;
            clickedPoint.Y = offset.Y - 5;
            startState.FontSize = fontSize;


            startState.StateID = 0;
            m_diagram.AddGraphicObject(startState, clickedPoint);

            //
            // State 1
            //	
            points.Add(new Point(0, 0));
            // An unscaled 110x80 closed rectangle. Unlike the other layouts, this method clears
            // and rebuilds the same outline before each state.
            points.Add(new Point(0, 80));
            points.Add(new Point(110, 80));
            points.Add(new Point(110, 0));
            points.Add(new Point(0, 0));

            stateName = m_info.StateDisplayName("Open");

            state = new StateGraphicObject(points, 1, stateName.ToUpper());
            state.FontSize = fontSize;
            // Open spans x 135 to 245 and Submitted starts at 340, leaving a 95-pixel gap for the
            // Submit arrow.
            clickedPoint.X = 105 + offset.X;
            clickedPoint.Y = -5 + offset.Y;

            m_diagram.AddGraphicObject(state, clickedPoint);
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 80));
            points.Add(new Point(110, 80));
            points.Add(new Point(110, 0));
            points.Add(new Point(0, 0));
            //
            // State 2
            //
            stateName = m_info.StateDisplayName("Submitted");

            state = new StateGraphicObject(points, 2, stateName.ToUpper());
            clickedPoint.X = 310 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 6
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 80));
            points.Add(new Point(110, 80));
            points.Add(new Point(110, 0));
            points.Add(new Point(0, 0));

            stateName = m_info.StateDisplayName("Rejected");

            state = new StateGraphicObject(points, 6, stateName.ToUpper());
            // Rejected is centred below the gap between Open and Submitted (x 237 to 347), not
            // under one box as in the other layouts.
            clickedPoint.X = 207 + offset.X;
            clickedPoint.Y = 120 + offset.Y;
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 4

            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 80));
            points.Add(new Point(110, 80));
            points.Add(new Point(110, 0));
            points.Add(new Point(0, 0));

            stateName = m_info.StateDisplayName("Approved");

            state = new StateGraphicObject(points, 4, stateName.ToUpper());
            clickedPoint.X = 515 + offset.X;
            clickedPoint.Y = -5 + offset.Y;
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 7

            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 80));
            points.Add(new Point(110, 80));
            points.Add(new Point(110, 0));
            points.Add(new Point(0, 0));

            stateName = m_info.StateDisplayName("Cancelled");

            state = new StateGraphicObject(points, 7, stateName.ToUpper());
            clickedPoint.X = 207 + offset.X;
            clickedPoint.Y = 255 + offset.Y;
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // State 5

            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 80));
            points.Add(new Point(110, 80));
            points.Add(new Point(110, 0));
            points.Add(new Point(0, 0));

            stateName = m_info.StateDisplayName("Closed");

            state = new StateGraphicObject(points, 5, stateName.ToUpper());
            clickedPoint.X = 515 + offset.X;
            clickedPoint.Y = 180 + offset.Y;
            state.FontSize = fontSize;
            m_diagram.AddGraphicObject(state, clickedPoint);

            //
            // Link from the start state
            //
            points.Clear();
            // A 32-pixel bare arrow from the start box into Open, placed at (102, 124) with an
            // empty label.
            points.Add(new Point(0, 0));
            points.Add(new Point(32, 0));

            TransitionGraphicObject act1 = new TransitionGraphicObject(
                points, new Point(12 + offset.X, offset.Y - 20), string.Empty);

            clickedPoint.X = 72 + offset.X;
            clickedPoint.Y = 34 + offset.Y;

            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Submit activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(92, 0));
            stateName = m_info.ActivityDisplayName("Submit");
            // The Submit arrow spans x 247 to 339, just inside the gap between Open's right edge
            // at 245 and Submitted's left edge at 340. Its label is centred against a
            // six-character layout at x 22, with no scaling.
            Point labelPosition = new Point(AdjustTextPosition(22, 6, stateName.Length), -20);
            act1 = new TransitionGraphicObject(
                points, labelPosition, stateName);

            clickedPoint.X = 217 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Approve activity
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(92, 0));
            // The activity display name is stored in stateName for reuse. The Approve arrow leads
            // from Submitted (ending at 450) to Approved (starting at 545), and the arrow spans
            // 452 to 544.
            stateName = m_info.ActivityDisplayName("Approve");
            labelPosition = new Point(AdjustTextPosition(15, 7, stateName.Length), -20);
            act1 = new TransitionGraphicObject(
               points, labelPosition, stateName);

            clickedPoint.X = 422 + offset.X;
            clickedPoint.Y = 34 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Withdraw activity
            //
            points.Clear();
            // An unscaled upside-down U 205 pixels wide above the row, from (395,…) back to
            // (190,…): from above Submitted back to above Open.
            points.Add(new Point(205, 20));
            points.Add(new Point(205, 0));
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 20));
            stateName = m_info.ActivityDisplayName("Withdraw");
            labelPosition = new Point(AdjustTextPosition(62, 25, stateName.Length), -20);
            act1 = new TransitionGraphicObject(
                points, labelPosition, stateName);

            clickedPoint.X = 160 + offset.X;
            clickedPoint.Y = -26 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Force Approve activity
            //

            points.Clear();
            points.Add(new Point(0, 50));
            points.Add(new Point(0, 0));
            // The 432-pixel bracket, placed at x 170, reaches from above Open to above Approved (x
            // 602), sitting higher than Withdraw.
            points.Add(new Point(432, 0));
            points.Add(new Point(432, 50));
            stateName = m_info.ActivityDisplayName("Force Approve");
            labelPosition = new Point(AdjustTextPosition(140, 7, stateName.Length), -20);
            act1 = new TransitionGraphicObject(
                points, labelPosition, stateName);

            clickedPoint.X = 140 + offset.X;
            clickedPoint.Y = -56 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Set Effectivity activity
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 102));
            labelPosition = new Point(5, 42);
            act1 = new TransitionGraphicObject(
                points, labelPosition, m_info.ActivityDisplayName("Set Effectivity"));

            clickedPoint.X = 572 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);
            //
            // Rej activity
            //
            points.Clear();
            // A short path from below Submitted down 82 pixels and left 46 into Rejected's right
            // side. Its label is fixed at (51, 22) with no centring.
            points.Add(new Point(46, 0));
            points.Add(new Point(46, 82));
            points.Add(new Point(0, 82));
            labelPosition = new Point(51, 22);
            act1 = new TransitionGraphicObject(
                points, labelPosition, m_info.ActivityDisplayName("Reject"));

            clickedPoint.X = 319 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);
            //
            // ReOpen activity
            //
            points.Clear();
            // The label point is fixed at (5, 22) regardless of the display name's length. The
            // path leads from Rejected's left side up into the bottom of Open.
            labelPosition = new Point(5, 22);
            points.Add(new Point(48, 83));
            points.Add(new Point(0, 83));
            points.Add(new Point(0, 0));
            act1 = new TransitionGraphicObject(
                points, labelPosition, m_info.ActivityDisplayName("Re-Open"));

            clickedPoint.X = 158 + offset.X;
            clickedPoint.Y = 76 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Any Status) to Cancelled
            //
            points.Clear();
            points.Add(new Point(0, 0));
            points.Add(new Point(0, 52));
            labelPosition = new Point(5, 15);
            act1 = new TransitionGraphicObject(
                points, labelPosition, m_info.ActivityDisplayName("Cancel"));

            clickedPoint.X = 262 + offset.X;
            clickedPoint.Y = 202 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            //
            // Cancel activity (Final Approval) to Cancelled
            //
            points.Clear();
            points.Add(new Point(0, 0));
            // The path drops 218 pixels from below Open and runs right 76 into Cancelled (x 236).
            // Its label, centred against a six-character layout at x 4, sits at y 200.
            points.Add(new Point(0, 218));
            points.Add(new Point(76, 218));
            stateName = m_info.ActivityDisplayName("Cancel");
            labelPosition = new Point(AdjustTextPosition(4, 6, stateName.Length), 200);
            act1 = new TransitionGraphicObject(
                points, labelPosition, stateName);

            clickedPoint.X = 130 + offset.X;
            clickedPoint.Y = 77 + offset.Y;
            act1.FontSize = fontSize;
            m_diagram.AddGraphicObject(act1, clickedPoint);

            // No legend is added to the PS4 layout in either mode.
            points.Clear();

            // Dictionary.Add would throw for an existing key; the ContainsKey guard at the top is
            // what keeps this reachable only once per control instance.
            m_workflowNameToDiagramMap.Add("PS4 Change Order", m_diagram);

        }//draw ps4 workflow diagram

        /// <summary>
        /// Repositions x coordinates of a legend with respect to another to draw them in the center for text of smaller length.
        /// </summary>
        /// <param name="xPosValue">Original value of X position of longer text </param>
        /// <param name="originalStringLen">The length of text for which xPosValue has been computed</param>
        /// <param name="newStringLen">The length of text for which you are trying to draw</param>
        /// <returns>X Position to begin drawing for text sent in newStringLen</returns>
        private int AdjustTextPosition(int xPosValue, int originalStringLen, int newStringLen)
        {
            // Half the length difference is added to the base position. Integer division truncates
            // toward zero, so a base of 30 for six characters becomes 28 for 10 characters (delta
            // -2) and 31 for 3 characters (delta 1); the result is in design units and is not
            // scaled here.
            int delta = originalStringLen - newStringLen;
            delta /= 2;
            xPosValue = xPosValue + delta;
            return xPosValue;
        }
        #endregion

        #region Event Handler

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The ToolTip in m_toolTip is created
            // directly in a field initializer, not added to components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Reads the control's layout and appearance from the resources embedded for this type and
        /// wires the Resize, Paint, MouseMove and MouseDown handlers that drive the rest of the
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(COStatusControl));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "COStatusControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Resize += new System.EventHandler(this.COStatusControl_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.COStatusControl_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.COStatusControl_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.COStatusControl_MouseDown);

        }
        /// <summary>
        /// Paint the diagram
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void COStatusControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // AutoScrollPosition is negative once the control has been scrolled, so adding it to
            // the centred position moves the diagram up and left as the user scrolls.
            Point scrollPos = this.AutoScrollPosition;
            Graphics g = e.Graphics;

            //
            // Get the workflow 
            //
            string wfName = null;
            // Paint reads m_changeOrder directly, so painting before the ChangeOrder setter has
            // run would fail. Populate normally fills Workflow first, so the fallback below is
            // rarely taken.
            if (m_changeOrder.Workflow != null)
            {
                wfName = m_changeOrder.Workflow.Name;
            }
            else
            {
                // When the change order has no workflow, this queries the service on every repaint
                // to learn the default workflow name; the result is not stored.
                wfName = COServices.Instance.GetDefaultWorkflow(ConnectionManager.Instance.Connection).Name;
            }


            //
            // Draw diagram
            //
            if (m_workflowNameToDiagramMap.ContainsKey(wfName))
            {
                WorkflowStateDiagram diagram = m_workflowNameToDiagramMap[wfName];
                // Only a diagram already cached for this name is drawn. The diagram draws itself,
                // including its highlighted state, at the centred and scroll-adjusted origin.
                diagram.Draw(g, m_statusDiagramXPos + scrollPos.X, m_statusDiagramYPos + scrollPos.Y);
            }

        }


        /// <summary>
        /// Recentres the 1100x600 diagram in the control's bounds. A 1300-pixel-wide control gives
        /// X = 650 - 550 = 100, while one 800 pixels wide gives -150, clamped to 0 so the left edge
        /// stays visible and AutoScroll can reach the rest. No repaint is requested here.
        /// </summary>
        private void COStatusControl_Resize(object sender, System.EventArgs e)
        {
            // re-position the diagram at the center.
            m_statusDiagramXPos = Bounds.Width / 2 - m_statusDiagramSize.Width / 2;
            m_statusDiagramYPos = Bounds.Height / 2 - m_statusDiagramSize.Height / 2;
            if (m_statusDiagramXPos < 0)
            {
                m_statusDiagramXPos = 0;
            }
            if (m_statusDiagramYPos < 0)
            {
                m_statusDiagramYPos = 0;
            }
        }

        private void COStatusControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // In create mode there is no history list, so hovering does nothing. This also keeps
            // m_bToolTipSet false, which stops MouseDown from opening the summary dialog.
            if (m_mode != ComponentMode.NEW_MODE)
            {
                Point m = new Point(e.X, e.Y);

                // Dereferences m_changeOrder.Workflow, which Populate fills in; hit-testing uses
                // the same cached diagram that Paint draws.
                if (m_workflowNameToDiagramMap.ContainsKey(m_changeOrder.Workflow.Name))
                {
                    WorkflowStateDiagram diagram = m_workflowNameToDiagramMap[m_changeOrder.Workflow.Name];
                    long currentState;
                    // Hit-testing uses the raw client coordinates of the mouse. currentState is
                    // stored even when the pointer is outside every state, and is reset to -1
                    // further down in that case.
                    bool bWithinState = diagram.PointWithinState(out currentState, m);
                    // update the state the mouse move to
                    m_currentStateId = currentState;
                    //
                    // if the mouse is within a state and we don't set tool tip yet
                    //
                    if (bWithinState && m_bToolTipSet == false)
                    {
                        //
                        // if the mouse focus on the current state, show tool tip
                        //
                        if (GetStateIdFromStateName(m_changeOrder.StateName) == currentState)
                        {
                            // The tool tip is shown for the change order's current state. It is
                            // set only once while the pointer stays inside states, because
                            // m_bToolTipSet blocks this branch until the pointer leaves them.
                            m_toolTip.SetToolTip(this, Resource.IDS_STATUS_TOOLTIP);
                            m_bToolTipSet = true;
                        }
                        else
                        {
                            //
                            // if the mouse focus on some state that is in the history, then show
                            // tool tip as well
                            //
                            foreach (ActivityHistory ht in m_activityHistoryList)
                            {
                                // The history records display names, so the hovered id is turned
                                // into a canonical name and then a display name through m_info
                                // before comparing. A state with no history entry gets no tool tip
                                // and can't open the dialog.
                                if (ht.StateDisplayName == m_info.StateDisplayName(GetStateNameFromStateID(currentState)))
                                {
                                    m_toolTip.SetToolTip(this, Resource.IDS_STATUS_TOOLTIP);
                                    m_bToolTipSet = true;
                                    break;
                                }
                            }

                        }
                    }
                    //
                    // if the cursor is out side of the state
                    //
                    else if (bWithinState == false)
                    {
                        //
                        // always remove the tool tip and set the information
                        // back to initialized value
                        //
                        m_bToolTipSet = false;
                        // Leaving every state clears the tip and the flag, so the next state
                        // entered is checked again. m_currentStateId is reset so a stale state is
                        // not used.
                        m_toolTip.RemoveAll();
                        m_currentStateId = -1;
                    }
                }//workflow check

            }
        }

        /// <summary>
        /// Only a left double-click opens the dialog, and only while m_bToolTipSet is true. That
        /// means the pointer must be on the current state or on one found in the history, and the
        /// control must not be in create mode.
        /// </summary>
        private void COStatusControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // if the mouse focus on some state and the tool tip has been set
            // double click on it will bring up state summary dialog
            if (e.Clicks == 2 && e.Button == MouseButtons.Left
                && m_bToolTipSet == true)
            {
                RoutingMembers rm = null;
                try
                {
                    // Routing members are fetched on every double-click for the change order's id.
                    // Any exception is shown to the user and stops the dialog from opening.
                    rm = ChangeOrderMgr.Instance.GetRoutingMembersByChangeOrderId(m_changeOrder.Id);
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex, null);
                    return;
                }

                // The dialog gets the canonical name of the hovered state (from m_currentStateId),
                // the full history, the change order, its routing members and the display-name
                // info.
                StatusSummaryDialog summaryDialog =
                    new StatusSummaryDialog(m_activityHistoryList,
                    GetStateNameFromStateID(this.m_currentStateId),
                    m_changeOrder,
                    rm,
                    m_info);

                // Shown modally, so the control waits until the user closes the dialog.
                summaryDialog.ShowDialog();
            }
        }
        #endregion

        #region Helper function

        /// <summary>
        /// Gets the state id from the given state name.
        /// </summary>
        /// <param name="stateName">Name of the state </param>
        /// <returns>ID of the state</returns>
        private int GetStateIdFromStateName(String stateName)
        {
            // Maps canonical state names, not customised display names, to the ids used when the
            // layouts were built. The comparison is an exact, case-sensitive switch.
            switch (stateName)
            {
                case "Open":
                    return 1;
                case "Submitted":
                    return 2;
                case "Final Approval":
                    return 3;
                case "Approved":
                    return 4;
                case "Closed":
                    return 5;
                case "Rejected":
                    return 6;
                case "Cancelled":
                    return 7;
                case "Check":
                    return 8;
            }
            // Any other name, including null or "Create", falls through to 0, which is the id of
            // the start state in every layout. An unrecognised state therefore highlights the
            // start box.
            return 0;
        }//getStateIdFromStateName() Method

        /// <summary>
        /// Gets the stateName from the state id
        /// </summary>
        /// <param name="stateID">ID of the State</param>
        /// <returns>Name of the State</returns>
        private string GetStateNameFromStateID(long stateID)
        {
            // Starts as empty so an id with no case, such as -1 after the pointer leaves all
            // states, returns an empty name instead of throwing.
            string stateName = string.Empty;
            switch (stateID)
            {
                case 0:
                    stateName = "Create";
                    break;
                case 1:
                    stateName = "Open";
                    break;
                case 2:
                    stateName = "Submitted";
                    break;
                case 3:
                    stateName = "Final Approval";
                    break;
                case 4:
                    stateName = "Approved";
                    break;
                case 5:
                    stateName = "Closed";
                    break;
                case 6:
                    stateName = "Rejected";
                    break;
                case 7:
                    stateName = "Cancelled";
                    break;
                case 8:
                    stateName = "Check";
                    break;
            }

            // The names returned are the canonical keys that m_info.StateDisplayName expects, and
            // they match the strings GetStateIdFromStateName accepts, except "Create", which that
            // method maps to 0 by default.
            return stateName;
        }
        #endregion
    }
}
