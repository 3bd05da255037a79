// Stand-in for DevExpress.Data.Filtering: filter criteria as plain operator objects (a property,
// a value, equality, groups and membership), which a column's filter holds.
using System.Collections.Generic;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Only Equal and NotEqual exist here; the DevExpress enum also has comparison operators such
    /// as Greater and Less.
    /// </summary>
    public enum BinaryOperatorType { Equal, NotEqual }

    public enum GroupOperatorType { And, Or }

    public abstract partial class CriteriaOperator
    {
    }

    public partial class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }

    public partial class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public partial class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value)
            : this(new OperandProperty(propertyName), new OperandValue(value), BinaryOperatorType.Equal)
        {
        }

        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type)
        {
            LeftOperand = left;
            RightOperand = right;
            OperatorType = type;
        }

        public CriteriaOperator LeftOperand { get; private set; }
        public CriteriaOperator RightOperand { get; private set; }
        public BinaryOperatorType OperatorType { get; private set; }
    }

    public partial class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands = new List<CriteriaOperator>(operands);
        }

        public GroupOperatorType OperatorType { get; private set; }
        public List<CriteriaOperator> Operands { get; private set; }
    }

    public partial class InOperator : CriteriaOperator
    {
        public InOperator(string propertyName, IEnumerable<object> values)
        {
            LeftOperand = new OperandProperty(propertyName);
            Operands = new List<CriteriaOperator>();
            foreach (object value in values)
                Operands.Add(new OperandValue(value));
        }

        public CriteriaOperator LeftOperand { get; private set; }
        public List<CriteriaOperator> Operands { get; private set; }
    }
}
