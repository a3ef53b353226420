/// <summary>
/// Holds fixed numeric ids for the GameSwarm service: the app id and auth key, leaderboard ids and
/// achievement ids. They are kept as static readonly fields in nested static classes, plus
/// achievArray, which collects the achievement ids. There is no logic here; callers read the fields
/// directly.
/// </summary>
class Swarm {
	
	// This is our GameSwarm app and secret keys
	public static class App {
		public static readonly int    APP_ID = 342;
		public static readonly string APP_AUTH = "YOUR_APP_AUTH_KEY";
	}
	
	// This is the leaderboard we'll be submitting scores to
	public static class Leaderboard {
		/// <summary>
		/// One board per game mode, Classic and Gem Rush, each with a second board whose name ends
		/// in ICY.
		/// </summary>
		public static readonly int CLASSIC_ID=698;
		public static readonly int GEM_RUSH_ID=705;
		public static readonly int CLASSIC_ICY_ID=4313;
		public static readonly int GEM_RUSH_ICY_ID=4315;
	}
	
	// These are the achievements we’ll be unlocking
	public static class Achievement {
		/// <summary>
		/// The 33 ids rise by 2 from 1857 to 1921 in declaration order. achievArray lists the same
		/// 33 in the same order, so a new achievement needs a field here and an entry there to stay
		/// matched. Reading these fields from achievArray's initializer runs this nested class's
		/// static initialization first, so the array gets the assigned ids.
		/// </summary>
		public static readonly int _20_GEMS_ID = 1857;
		public static readonly int _50_GEMS_ID = 1859;
		public static readonly int _100_GEMS_ID = 1861;
		public static readonly int _200_GEMS_ID = 1863;
		public static readonly int SO_SLOOOW_ID = 1865;
		public static readonly int CAN_WE_GO_FASTER_ID = 1867;
		public static readonly int I_CAN_RUN_ID = 1869;
		public static readonly int NOT_EVEN_TIRED_ID = 1871;
		public static readonly int IM_STARTING_TO_SWEAT_ID = 1873;
		public static readonly int CAN_I_STOP_NOW_ID = 1875;
		public static readonly int IMPOSSIBRU_ID = 1877;
		public static readonly int ITS_OVER_9000_ID = 1879;
		public static readonly int HOW_CAN_I_CARRY_SO_MUCH_ID=1881;
		public static readonly int WAITWHAT_ID=1883;
		public static readonly int DID_I_GRAB_THE_EDGE_ID=1885;
		public static readonly int I_CAN_SEE_MY_HOUSE_FROM_HERE_ID=1887;
		public static readonly int _10_RACES_ID=1889;
		public static readonly int _20_RACES_ID=1891;
		public static readonly int _50_RACES_ID=1893;
		public static readonly int _100_RACES_ID=1895;
		public static readonly int _10_KILOMETRES_ID=1897;
		public static readonly int HALF_MARATHON_ID=1899;
		public static readonly int MARATHON_ID=1901;
		public static readonly int GIRLSGIRLSGIRLS_ID=1903;
		public static readonly int DO_THE_ROBOT_ID=1905;
		public static readonly int EASY_MODE_ID=1907;
		public static readonly int FASTER_ID=1909;
		public static readonly int PROTECT_ME_ID=1911;
		public static readonly int I_BELIEVE_I_CAN_FLY_ID=1913;
		public static readonly int SO_ACTRACTIVE_ID=1915;
		public static readonly int YOURE_MY_STAR_ID=1917;
		public static readonly int GIRLS_BEST_FRIENDS_ID=1919;
		public static readonly int NOT_IN_THIS_LIFE_TIME_ID=1921;
	}
	
	// All achievement ids
	public static readonly int[] achievArray = {
		Achievement._20_GEMS_ID,
		Achievement._50_GEMS_ID,
		Achievement._100_GEMS_ID,
		Achievement._200_GEMS_ID,
		Achievement.SO_SLOOOW_ID,
		Achievement.CAN_WE_GO_FASTER_ID,
		Achievement.I_CAN_RUN_ID,
		Achievement.NOT_EVEN_TIRED_ID,
		Achievement.IM_STARTING_TO_SWEAT_ID,
		Achievement.CAN_I_STOP_NOW_ID,
		Achievement.IMPOSSIBRU_ID,
		Achievement.ITS_OVER_9000_ID,
		Achievement.HOW_CAN_I_CARRY_SO_MUCH_ID,
		Achievement.WAITWHAT_ID,
		Achievement.DID_I_GRAB_THE_EDGE_ID,
		Achievement.I_CAN_SEE_MY_HOUSE_FROM_HERE_ID,
		Achievement._10_RACES_ID,
		Achievement._20_RACES_ID,
		Achievement._50_RACES_ID,
		Achievement._100_RACES_ID,
		Achievement._10_KILOMETRES_ID,
		Achievement.HALF_MARATHON_ID,
		Achievement.MARATHON_ID,
		Achievement.GIRLSGIRLSGIRLS_ID,
		Achievement.DO_THE_ROBOT_ID,
		Achievement.EASY_MODE_ID,
		Achievement.FASTER_ID,
		Achievement.PROTECT_ME_ID,
		Achievement.I_BELIEVE_I_CAN_FLY_ID,
		Achievement.SO_ACTRACTIVE_ID,
		Achievement.YOURE_MY_STAR_ID,
		Achievement.GIRLS_BEST_FRIENDS_ID,
		Achievement.NOT_IN_THIS_LIFE_TIME_ID
	};
}
