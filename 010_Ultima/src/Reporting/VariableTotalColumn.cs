using System;
using System.Collections.Generic;

namespace Ultima.Reporting
{
    /// <summary>
    /// Тотал который имеет несколько модификаторов с множествами
    /// </summary>
    [Serializable]
    public class VariableTotalColumn : TotalColumn
    {
        public VariableTotalColumn() 
        {
            // Starts empty rather than null, but the public setter can still replace it.
            Modifiers = new List<VariableTotalColumnModifier>();
        }

        public List<VariableTotalColumnModifier> Modifiers { get; set; }

    }
}
