/*
 * Values of Main.state; only NIGHT, at -1, is declared.
 */
namespace Yandere {
	// Main.state
	public enum State {
		NIGHT = -1
	}
}
