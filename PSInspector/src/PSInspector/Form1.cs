/*
 * Shows a PowerShell runspace's variables in a property grid and focuses the row of one named
 * variable. Setting Target rebuilds the grid from AutoVariables, which reads each variable's Value
 * property into a name-sorted map. On load, HighlightRowOperation visits the grid's rows and
 * returns the one whose caption matches. Target should be set before the form loads, or the grid
 * has no rows to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Host;
using System.Management.Automation.Runspaces;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;

namespace PSInspector
{
    public partial class Form1 : Form
    {
        private Runspace _target;
        private string _elementToHighlight;

        public Form1(string elementToHighlight)
        {
            _elementToHighlight = elementToHighlight;
            InitializeComponent();
        }

        public Runspace Target
        {
            get { return _target; }
            // Each assignment rebuilds the grid contents from the new runspace.
            set { _target = value; UpdateTarget(); }
        }

        private void UpdateTarget()
        {
            var poc = new PowershellObjectCollection(AutoVariables(_target).Select(a => new GridRecord(a.Key, a.Value)).ToList());
            propertyGridControl1.SelectedObject = poc;
        }

        public SortedDictionary<string, PSObject> AutoVariables (Runspace runspace)
        {
            SortedDictionary<string, PSObject> _rtn = new SortedDictionary<string, PSObject>();


            // SortedDictionary.Add throws on a duplicate key, so each variable name yielded here
            // must be unique.
            foreach (var variable in new PSExecutionContext(runspace).AllVariablesEx)
            {
                {
                    var valProp = variable.Value.Properties["Value"];

                    if (valProp != null && valProp.IsGettable)
                    {
                        var value = valProp.Value;

                        if (value != null)
                        {
                            _rtn.Add(variable.Key, PSObject.AsPSObject(value));
                            continue;
                        }
                    }

                    // A variable with no gettable Value property, or a null value, still gets a
                    // row, with null as its value.
                    _rtn.Add(variable.Key, null);
                }
            }
            
            return _rtn;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            var op = new HighlightRowOperation(_elementToHighlight);

            propertyGridControl1.RowsIterator.DoOperation(op);
            propertyGridControl1.FocusedRow = op.HighlightRow;

        }

        internal class HighlightRowOperation : RowOperation
        {
            private readonly string _el;
            private DevExpress.XtraVerticalGrid.Rows.BaseRow _highlightRow;

            public HighlightRowOperation(string el)
            {
                _el = el;
            }

            public override void Execute(DevExpress.XtraVerticalGrid.Rows.BaseRow row)
            {
                // Matching ignores case, so "Foo" matches a row captioned "foo". Every matching
                // row is expanded, and the last one visited is kept.
                if (row.Properties.Caption.Equals(_el, StringComparison.InvariantCultureIgnoreCase))
                {
                    _highlightRow = row;
                    _highlightRow.Expanded = true;
                }
            }

            /// <summary>
            /// Stays null when no caption matched, and Form1_Load then sets FocusedRow to null.
            /// </summary>
            public DevExpress.XtraVerticalGrid.Rows.BaseRow HighlightRow => _highlightRow;
        }
    }

}
