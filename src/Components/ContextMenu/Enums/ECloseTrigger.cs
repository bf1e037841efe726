namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

/// <summary>
/// What closes a menu: a click in it, a click outside the shown menus, the pointer leaving the
/// context's rectangle, or the pointer leaving the menu.
/// </summary>
public enum ECloseTrigger
{
    ClickIn,
    ClickOut,
    ContextMouseOut,
    MouseOut
}
