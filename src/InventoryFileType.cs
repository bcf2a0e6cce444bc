/*
 * Names two kinds of inventory file: a plain inventory and an initialized inventory.
 */
namespace CBMSIT
{
	public enum InventoryFileType
	{
		Inventory,
		InitializedInventory
	}
}
