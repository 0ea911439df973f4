/*
 * Event data for saving total calculation errors; the constructor enumerates the given sequence
 * once into the array held as Errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ultima.Metadata;

namespace Ultima.Totals.Calculation
{
    public class SaveCalculationErrorsEventArgs : EventArgs
    {
        public TotalCalculationError[] Errors { get; private set; }

        public SaveCalculationErrorsEventArgs(IEnumerable<TotalCalculationError> errors)
        {
            Errors = errors.ToArray();
        }
    }
}
