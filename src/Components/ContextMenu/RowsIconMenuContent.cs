/*
 * Data for one icon menu row: label, icon, styling, a click delegate and nested rows in
 * SubContent, which starts empty rather than null.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public class RowsIconMenuContent
{
    internal string Id { get; set; } = Guid.NewGuid().ToString();
    public static readonly string BlankSpace = "rzjMmkKtXAxTgszGpB9hGf4eTP9w8iVA";
    public string Style { get; set; }
    public string Icon { get; set; } = "";
    public string Class { get; set; }
    public string Label { get; set; }
    public OnclickMethodType OnClick { get; set; }
    public List<RowsIconMenuContent> SubContent { get; set; } = new List<RowsIconMenuContent>();

    public delegate void OnclickMethodType();
}
