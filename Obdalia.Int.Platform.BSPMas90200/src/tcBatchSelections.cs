namespace Obdalia.Int.Platform.BSPMas90200 {
    using System.Collections.Generic;

    /// <summary>
    /// A list of selected batch numbers.
    /// </summary>
    public class tcBatchSelections : List<string> {
    }
}
