namespace Obdalia.Int.Platform.BSPMas90200 {
    using System.ComponentModel;

    /// <summary>
    /// The item catalog the AutoPack item maintenance grid binds to. A BindingList, so the grid
    /// repaints a row when an item's pack quantity or weight changes (row reset, import).
    /// </summary>
    public class tcItems : BindingList<tcItem> {
    }
}
