/*
 * Defines permission kinds, each tagged with a Description string; None's description is empty.
 */
using System.ComponentModel;

namespace FileTransfer
{
	public enum PermissionKind : int
	{
		[Description("")]
		None = 0,
		[Description("Dodawanie")]
		Add = 1,
		[Description("Odczyt")]
		Read = 2,
		[Description("Edycja")]
		Edit = 3,
		[Description("Usuwanie")]
		Delete = 4,
	}
}
