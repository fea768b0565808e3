/*
 * Tag name strings kept in one place, plus an array listing them.
 */
namespace framework.core {
	public static class Tags {
		public static string HUD_TAG = "HUD";
		public static string PLAYER_TAG = "Player";
		public static string DEBUG_TAG = "Debug";

		/// <summary>
		/// Copies the fields' values at static initialization; reassigning a field later leaves
		/// this array unchanged.
		/// </summary>
		public static string[] Names = new string[] {
			HUD_TAG,
			PLAYER_TAG,
            DEBUG_TAG
		};
	}
}
