namespace Obdalia.Int.Platform.BSPMas90200 {
    using System.Collections.Generic;

    /// <summary>
    /// A list of sales order numbers to AutoPack.
    /// </summary>
    public class tcAutoPackList : List<string> {
    }
}
