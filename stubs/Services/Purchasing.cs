// Stand-in for Unity IAP, which Quavetix imports and nothing in src/ calls: no store is reached,
// and no purchase through it is ever paid.
namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult { Complete, Pending }
}
