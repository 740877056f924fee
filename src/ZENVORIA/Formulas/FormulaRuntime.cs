/*
 * Pairs a register index with a field mapping, both starting at -1; the primitive subclass sets
 * the mapping from a PrimitiveFieldType and carries int, string or tag-set values.
 */
using ZENVORIA.Collections;

namespace ZENVORIA.Formulas
{
	public class BindingPair
	{
		public int registerIndex;

		public int fieldMapping;

		public BindingPair()
		{
			registerIndex = -1;
			fieldMapping = -1;
		}
	}

	public class PrimitiveFormulaBindingPair : BindingPair
	{
		public int intVal;

		public string strVal;

		public TagSet tagSet;

		public PrimitiveFormulaBindingPair(PrimitiveFieldType field)
		{
			fieldMapping = (int)field;
		}
	}
}
