namespace Yandere {
	// Environment.quality 0:Low 1:Middle 2:High
	public static class QualityLevel {
		/// <summary>
		/// Compare Environment.quality against this rather than the literal 0.
		/// </summary>
		public const int Low = 0;
	}
}
