namespace Yandere {
	// clubNo
	public enum Club {
		none = 0,
		tennis = 1,
		swimming = 2,
		game = 3,
		karate = 4,
		basket = 5,
		/// <summary>
		/// Role values 101, 102 and 110 are fuuki plus the listed offsets.
		/// </summary>
		fuuki = 100		// +0 生徒会長 +1 書記 +2 会計 +10 安全風紀委員
	}
}
