using UnityEngine;

//________________________________________________
//
// GLOBALS	&	PARAMETERS OF THE GAME
// !!! DON'T CHANGE THIS FIELD BELOW

public class DefaultValues : RGSGameSettings
{
		//STORY: @-1(skip), @0(event000), @1(event001), @2(event002=intro2 title_and music), @3(intro to japan) @4 in mines, -10(ingame)
		public static int SKIP_STORY = 0;
		/// <summary>
		/// The channels are divided by 256, not 255, so 255 maps to about 0.996 instead of 1.
		/// </summary>
		public static Color RED_DARK = new Color (174 / 256f, 29 / 256f, 29 / 256f);
		public static Color CREAM = new Color (255 / 256f, 249 / 256f, 190 / 256f);
		public static Color BROWN = new Color (86 / 256f, 40 / 256f, 7 / 256f);
		public static Color BLUE = new Color (0f, 204 / 256f, 1f);
		public static Color ORANGE = new Color (1f, 148 / 256f, 41 / 256f);

		//All Save Files
		public static string[] fileNames = {"gameConfigSave"};

		//Default daily Tasks
		public static string[] defaultTasks = {"1|1|1|1|1|1|12",
		"1|1|1|1|1|1|85",
		"1|1|1|1|1|1|45",
		"1|1|1|1|1|1|12"};

		protected override void onAwake ()
		{
		}
}
