namespace Yandere {
	// Character.type: 外から来るゾンビ (spawn(50) ZomOyaji, spawn(54) zgirl)
	public enum CType {
		/// <summary>
		/// Both values are at or above 50, so the type &lt; 50 checks elsewhere exclude them.
		/// </summary>
		isGirl3 = 50,
		isGirl3B = 54
	}
}
