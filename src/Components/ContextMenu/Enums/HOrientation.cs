/*
 * Declares four values, West, East, Center and None, in the context-menu enums.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum HOrientation
{
		West,
		East,
		Center,
		None
}
