#pragma warning disable 1591

namespace KillerService
{

	/// <summary>
	/// Members are 0 and 1 by order; reordering changes cast values.
	/// </summary>
	public enum ProcessDomainType { eProcess, eDomain };
	public enum MultiInterfaceRoutingManagerType { Type1, Type2 };

}
