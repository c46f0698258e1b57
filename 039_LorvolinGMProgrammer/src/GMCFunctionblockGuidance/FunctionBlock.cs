/*
 * Holds one function block choice: instance name, block name, EN/ENO flag, operator type and an
 * ordered operand list. Clear returns every field to its initial value, and GetOperands returns
 * the operands, optionally filtered by flag bits.
 */
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;

namespace Lorvolin.GMProgrammer.GMCFunctionblockGuidance
{
    public class FunctionBlock
    {
        private string instanceName = string.Empty;
        private string functionBlockName = string.Empty;
        private bool eneno = false;

        /// <summary>
        /// Clear resets to this same default, so change both together.
        /// </summary>
        private Operator type = Operator.IncreaseByOne;

        /// <summary>
        /// Created once in the constructor and never replaced; Clear empties it in place.
        /// </summary>
        private List<OperandProperty> FunctionBlockOperand { get; } = null;

        public FunctionBlock()
        {
            FunctionBlockOperand = new List<OperandProperty>();
        }

        public string InstanceName
        {
            get { return instanceName; }
            set { instanceName = value; }
        }

        public string FunctionBlockName
        {
            get { return functionBlockName; }
            set { functionBlockName = value; }
        }

        public bool EnEno
        {
            get { return eneno; }
            set { eneno = value; }
        }

        public Operator Type
        {
            get { return type; }
            set { type = value; }
        }

        public void Clear()
        {
            functionBlockName = string.Empty;
            instanceName = string.Empty;
            eneno = false;
            type = Operator.IncreaseByOne;

            FunctionBlockOperand.Clear();
        }

        public void AddOperand(OperandProperty operandProperty)
        {
            FunctionBlockOperand.Add(operandProperty);
        }

        public OperandProperty[] GetOperands(VarFlag varFlag = VarFlag.None)
        {
            // None means no filter, so every operand is returned in insertion order.
            if (varFlag == VarFlag.None)
            {
                return FunctionBlockOperand.ToArray();
            }

            // Any shared bit is a match, so a varFlag with two bits set also returns operands
            // carrying only one of them.
            IEnumerable<OperandProperty> operands = FunctionBlockOperand.Where(x => (x.Flag & varFlag) != 0);
            return operands.ToArray();
        }
    }
}
