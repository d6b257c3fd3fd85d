using System;

namespace Yandere {
	// ミッション (SaveData "mis1")
	[Serializable]
	public class missionData {
		public int GP;
		/// <summary>
		/// One entry per mission, so mission indices run 0..29.
		/// </summary>
		public int[] locked = new int[30];	// missionMax 0:未達成 1:報酬受取可 2:受取済
	}
}
