/*
 * UI layer kinds Normal, Modal and Tips, valued 0 to 2.
 */
namespace EnumDataDef
{
	public enum EUI_TYPE
	{
		Normal,
		Modal,
		Tips,
	}
}
