/*
 * Declares a shared menu container plus async lookups of an element's rectangle and the browser's
 * dimensions.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public interface IContextMenuService
{
    ContextMenuContainer Container { get; set; }

    Task<ContextMenu.BoundingClientRect> GetBoundingClientRect(string elementId);

    Task<BrowserDimension> GetDimensions();
}
