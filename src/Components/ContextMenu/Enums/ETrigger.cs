namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

/// <summary>
/// What opens a menu: a click, a double click, a right click or the pointer entering the context.
/// </summary>
public enum ETrigger
{
    Click,
    DbClick,
    RightClick,
    Over
}
