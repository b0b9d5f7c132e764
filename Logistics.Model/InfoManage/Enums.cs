namespace Logistics.Model.InfoManage{
	/// <summary>
	/// Values start at 1, so default(RateFreightType) is 0 and matches no member.
	/// </summary>
	public enum RateFreightType
	{
		/// <summary>
		/// 体积[Cubage]
		/// </summary>
		Cubage = 1,
		/// <summary>
		/// 重量[Heft]
		/// </summary>
		Heft = 2
	}
}
