/*
 * Declares four values: Left, Center and Right edge positions, plus Cursor.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum HReferentiel
{
		Left,
		Center,
		Right,
		Cursor
}
