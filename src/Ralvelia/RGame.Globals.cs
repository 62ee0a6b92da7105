/*
 * Supplies global game helpers: a glyph metrics table, display names for settings and input
 * options, music track switching with a volume ramp, startup defaults, and the score, kill, bomb
 * and extra-life bookkeeping. InitializeGlobals must run before the scoring methods, because it
 * creates the random source, the achievements and stats objects and the derived colours they rely
 * on. Score flows through AddScore, which can scale it by score_multiplier, raise player_score and
 * trigger Drop1UP. Many of these methods also feed counts to achievements and post short-lived
 * messages through the UI managers.
 */
using UnityEngine;

namespace Ralvelia {
public partial class RGame {
    /// <summary>
    /// Fills char_infos with per-glyph rectangle, offset and advance values. Run it before any text
    /// layout reads the table; NUM_TEXT_CHARS must be greater than 121, or the fixed assignments
    /// below index past the end.
    /// </summary>
    public void InitCharInfo()
	{
		// Zeroes every entry first, so any index not set below ends up with zero size and zero
		// xadvance rather than leftover values.
		for (int q = 0; q < NUM_TEXT_CHARS; q++)
		{
			char_infos[q].x = 0;					
			char_infos[q].y = 0;					
			char_infos[q].width = 0;				
			char_infos[q].height = 0;				
			char_infos[q].xoffset = 0;					
			char_infos[q].yoffset = 0;
			char_infos[q].xadvance = 0;				
		}
		
		// Only indices 32, 33, 40 to 63, 65 to 93, 95 and 97 to 121 receive values; 34 to 39, 64,
		// 94, 96 and anything outside 32 to 121 stay zeroed from the loop above.
		char_infos[32].x = 314;					char_infos[32].y = 0;					char_infos[32].width = 3;				char_infos[32].height = 3;				char_infos[32].xoffset = -1;					char_infos[32].yoffset = 52;					char_infos[32].xadvance = 15;				
		char_infos[33].x = 93;					char_infos[33].y = 221;					char_infos[33].width = 14;				char_infos[33].height = 41;				char_infos[33].xoffset = 1;					char_infos[33].yoffset = 13;					char_infos[33].xadvance = 15;				
		char_infos[40].x = 0;					char_infos[40].y = 0;					char_infos[40].width = 20;				char_infos[40].height = 54;				char_infos[40].xoffset = -2;					char_infos[40].yoffset = 12;					char_infos[40].xadvance = 14;				
		char_infos[41].x = 20;					char_infos[41].y = 0;					char_infos[41].width = 20;				char_infos[41].height = 54;				char_infos[41].xoffset = -5;					char_infos[41].yoffset = 12;					char_infos[41].xadvance = 14;				
		char_infos[42].x = 203;					char_infos[42].y = 281;					char_infos[42].width = 23;				char_infos[42].height = 22;				char_infos[42].xoffset = 4;					char_infos[42].yoffset = 13;					char_infos[42].xadvance = 27;				
		char_infos[43].x = 149;					char_infos[43].y = 220;					char_infos[43].width = 35;				char_infos[43].height = 35;				char_infos[43].xoffset = 5;					char_infos[43].yoffset = 19;					char_infos[43].xadvance = 45;				
		char_infos[44].x = 306;					char_infos[44].y = 242;					char_infos[44].width = 13;				char_infos[44].height = 13;				char_infos[44].xoffset = -3;					char_infos[44].yoffset = 45;					char_infos[44].xadvance = 15;				
		char_infos[45].x = 184;					char_infos[45].y = 249;					char_infos[45].width = 16;				char_infos[45].height = 6;				char_infos[45].xoffset = 1;					char_infos[45].yoffset = 35;					char_infos[45].xadvance = 17;				
		char_infos[46].x = 313;					char_infos[46].y = 126;					char_infos[46].width = 7;				char_infos[46].height = 9;				char_infos[46].xoffset = 1;					char_infos[46].yoffset = 45;					char_infos[46].xadvance = 15;				
		char_infos[47].x = 105;					char_infos[47].y = 0;					char_infos[47].width = 19;				char_infos[47].height = 48;				char_infos[47].xoffset = -2;					char_infos[47].yoffset = 12;					char_infos[47].xadvance = 15;				
		char_infos[48].x = 114;					char_infos[48].y = 48;					char_infos[48].width = 32;				char_infos[48].height = 43;				char_infos[48].xoffset = -1;					char_infos[48].yoffset = 12;					char_infos[48].xadvance = 31;				
		char_infos[49].x = 52;					char_infos[49].y = 221;					char_infos[49].width = 22;				char_infos[49].height = 41;				char_infos[49].xoffset = 4;					char_infos[49].yoffset = 13;					char_infos[49].xadvance = 31;				
		char_infos[50].x = 32;					char_infos[50].y = 97;					char_infos[50].width = 31;				char_infos[50].height = 42;				char_infos[50].xoffset = -1;					char_infos[50].yoffset = 12;					char_infos[50].xadvance = 31;				
		char_infos[51].x = 203;					char_infos[51].y = 43;					char_infos[51].width = 28;				char_infos[51].height = 43;				char_infos[51].xoffset = 0;					char_infos[51].yoffset = 12;					char_infos[51].xadvance = 31;				
		char_infos[52].x = 131;					char_infos[52].y = 179;					char_infos[52].width = 31;				char_infos[52].height = 41;				char_infos[52].xoffset = -1;					char_infos[52].yoffset = 13;					char_infos[52].xadvance = 31;				
		char_infos[53].x = 63;					char_infos[53].y = 96;					char_infos[53].width = 31;				char_infos[53].height = 42;				char_infos[53].xoffset = 0;					char_infos[53].yoffset = 13;					char_infos[53].xadvance = 31;				
		char_infos[54].x = 154;					char_infos[54].y = 88;					char_infos[54].width = 30;				char_infos[54].height = 42;				char_infos[54].xoffset = -1;					char_infos[54].yoffset = 13;					char_infos[54].xadvance = 31;				
		char_infos[55].x = 283;					char_infos[55].y = 167;					char_infos[55].width = 30;				char_infos[55].height = 41;				char_infos[55].xoffset = 2;					char_infos[55].yoffset = 13;					char_infos[55].xadvance = 31;				
		char_infos[56].x = 146;					char_infos[56].y = 45;					char_infos[56].width = 29;				char_infos[56].height = 43;				char_infos[56].xoffset = 0;					char_infos[56].yoffset = 12;					char_infos[56].xadvance = 31;				
		char_infos[57].x = 124;					char_infos[57].y = 91;					char_infos[57].width = 30;				char_infos[57].height = 42;				char_infos[57].xoffset = 1;					char_infos[57].yoffset = 12;					char_infos[57].xadvance = 31;				
		char_infos[58].x = 260;					char_infos[58].y = 244;					char_infos[58].width = 12;				char_infos[58].height = 32;				char_infos[58].xoffset = 1;					char_infos[58].yoffset = 22;					char_infos[58].xadvance = 15;				
		char_infos[59].x = 133;					char_infos[59].y = 220;					char_infos[59].width = 16;				char_infos[59].height = 36;				char_infos[59].xoffset = -2;					char_infos[59].yoffset = 22;					char_infos[59].xadvance = 15;				
		char_infos[60].x = 169;					char_infos[60].y = 287;					char_infos[60].width = 34;				char_infos[60].height = 31;				char_infos[60].xoffset = 6;					char_infos[60].yoffset = 21;					char_infos[60].xadvance = 45;				
		char_infos[61].x = 226;					char_infos[61].y = 281;					char_infos[61].width = 35;				char_infos[61].height = 15;				char_infos[61].xoffset = 5;					char_infos[61].yoffset = 29;					char_infos[61].xadvance = 45;				
		char_infos[62].x = 272;					char_infos[62].y = 244;					char_infos[62].width = 34;				char_infos[62].height = 31;				char_infos[62].xoffset = 6;					char_infos[62].yoffset = 21;					char_infos[62].xadvance = 45;				
		char_infos[63].x = 213;					char_infos[63].y = 86;					char_infos[63].width = 27;				char_infos[63].height = 42;				char_infos[63].xoffset = 1;					char_infos[63].yoffset = 12;					char_infos[63].xadvance = 25;				
		char_infos[65].x = 207;					char_infos[65].y = 128;					char_infos[65].width = 37;				char_infos[65].height = 41;				char_infos[65].xoffset = -5;					char_infos[65].yoffset = 13;					char_infos[65].xadvance = 32;				
		char_infos[66].x = 253;					char_infos[66].y = 167;					char_infos[66].width = 30;				char_infos[66].height = 41;				char_infos[66].xoffset = -1;					char_infos[66].yoffset = 13;					char_infos[66].xadvance = 29;				
		char_infos[67].x = 253;					char_infos[67].y = 0;					char_infos[67].width = 42;				char_infos[67].height = 43;				char_infos[67].xoffset = 0;					char_infos[67].yoffset = 12;					char_infos[67].xadvance = 41;				
		char_infos[68].x = 132;					char_infos[68].y = 133;					char_infos[68].width = 38;				char_infos[68].height = 41;				char_infos[68].xoffset = -1;					char_infos[68].yoffset = 13;					char_infos[68].xadvance = 36;				
		char_infos[69].x = 223;					char_infos[69].y = 169;					char_infos[69].width = 30;				char_infos[69].height = 41;				char_infos[69].xoffset = -1;					char_infos[69].yoffset = 13;					char_infos[69].xadvance = 27;				
		char_infos[70].x = 193;					char_infos[70].y = 171;					char_infos[70].width = 30;				char_infos[70].height = 41;				char_infos[70].xoffset = -1;					char_infos[70].yoffset = 13;					char_infos[70].xadvance = 26;				
		char_infos[71].x = 0;					char_infos[71].y = 54;					char_infos[71].width = 42;				char_infos[71].height = 43;				char_infos[71].xoffset = 0;					char_infos[71].yoffset = 12;					char_infos[71].xadvance = 43;				
		char_infos[72].x = 170;					char_infos[72].y = 130;					char_infos[72].width = 37;				char_infos[72].height = 41;				char_infos[72].xoffset = -1;					char_infos[72].yoffset = 13;					char_infos[72].xadvance = 33;				
		char_infos[73].x = 303;					char_infos[73].y = 42;					char_infos[73].width = 14;				char_infos[73].height = 41;				char_infos[73].xoffset = -1;					char_infos[73].yoffset = 13;					char_infos[73].xadvance = 11;				
		char_infos[74].x = 184;					char_infos[74].y = 86;					char_infos[74].width = 29;				char_infos[74].height = 42;				char_infos[74].xoffset = -3;					char_infos[74].yoffset = 13;					char_infos[74].xadvance = 23;				
		char_infos[75].x = 0;					char_infos[75].y = 180;					char_infos[75].width = 34;				char_infos[75].height = 41;				char_infos[75].xoffset = -1;					char_infos[75].yoffset = 13;					char_infos[75].xadvance = 27;				
		char_infos[76].x = 29;					char_infos[76].y = 221;					char_infos[76].width = 23;				char_infos[76].height = 41;				char_infos[76].xoffset = -1;					char_infos[76].yoffset = 13;					char_infos[76].xadvance = 22;				
		char_infos[77].x = 240;					char_infos[77].y = 85;					char_infos[77].width = 52;				char_infos[77].height = 41;				char_infos[77].xoffset = -1;					char_infos[77].yoffset = 13;					char_infos[77].xadvance = 48;				
		char_infos[78].x = 51;					char_infos[78].y = 139;					char_infos[78].width = 41;				char_infos[78].height = 41;				char_infos[78].xoffset = -1;					char_infos[78].yoffset = 13;					char_infos[78].xadvance = 38;				
		char_infos[79].x = 211;					char_infos[79].y = 0;					char_infos[79].width = 42;				char_infos[79].height = 43;				char_infos[79].xoffset = 0;					char_infos[79].yoffset = 12;					char_infos[79].xadvance = 43;				
		char_infos[80].x = 68;					char_infos[80].y = 180;					char_infos[80].width = 32;				char_infos[80].height = 41;				char_infos[80].xoffset = -1;					char_infos[80].yoffset = 13;					char_infos[80].xadvance = 30;				
		char_infos[81].x = 169;					char_infos[81].y = 0;					char_infos[81].width = 42;				char_infos[81].height = 43;				char_infos[81].xoffset = 0;					char_infos[81].yoffset = 12;					char_infos[81].xadvance = 43;				
		char_infos[82].x = 34;					char_infos[82].y = 180;					char_infos[82].width = 34;				char_infos[82].height = 41;				char_infos[82].xoffset = -1;					char_infos[82].yoffset = 13;					char_infos[82].xadvance = 32;				
		char_infos[83].x = 175;					char_infos[83].y = 43;					char_infos[83].width = 28;				char_infos[83].height = 43;				char_infos[83].xoffset = -1;					char_infos[83].yoffset = 12;					char_infos[83].xadvance = 26;				
		char_infos[84].x = 292;					char_infos[84].y = 85;					char_infos[84].width = 25;				char_infos[84].height = 41;				char_infos[84].xoffset = 1;					char_infos[84].yoffset = 13;					char_infos[84].xadvance = 21;				
		char_infos[85].x = 0;					char_infos[85].y = 97;					char_infos[85].width = 32;				char_infos[85].height = 42;				char_infos[85].xoffset = 1;					char_infos[85].yoffset = 13;					char_infos[85].xadvance = 31;				
		char_infos[86].x = 279;					char_infos[86].y = 126;					char_infos[86].width = 34;				char_infos[86].height = 41;				char_infos[86].xoffset = 1;					char_infos[86].yoffset = 13;					char_infos[86].xadvance = 29;				
		char_infos[87].x = 0;					char_infos[87].y = 139;					char_infos[87].width = 51;				char_infos[87].height = 41;				char_infos[87].xoffset = 1;					char_infos[87].yoffset = 13;					char_infos[87].xadvance = 46;				
		char_infos[88].x = 92;					char_infos[88].y = 138;					char_infos[88].width = 40;				char_infos[88].height = 41;				char_infos[88].xoffset = -5;					char_infos[88].yoffset = 13;					char_infos[88].xadvance = 28;				
		char_infos[89].x = 100;					char_infos[89].y = 179;					char_infos[89].width = 31;				char_infos[89].height = 41;				char_infos[89].xoffset = 0;					char_infos[89].yoffset = 13;					char_infos[89].xadvance = 25;				
		char_infos[90].x = 244;					char_infos[90].y = 126;					char_infos[90].width = 35;				char_infos[90].height = 41;				char_infos[90].xoffset = -3;					char_infos[90].yoffset = 13;					char_infos[90].xadvance = 27;				
		char_infos[91].x = 84;					char_infos[91].y = 0;					char_infos[91].width = 21;				char_infos[91].height = 52;				char_infos[91].xoffset = -4;					char_infos[91].yoffset = 13;					char_infos[91].xadvance = 14;				
		char_infos[92].x = 124;					char_infos[92].y = 0;					char_infos[92].width = 9;				char_infos[92].height = 48;				char_infos[92].xoffset = 3;					char_infos[92].yoffset = 12;					char_infos[92].xadvance = 15;				
		char_infos[93].x = 63;					char_infos[93].y = 0;					char_infos[93].width = 21;				char_infos[93].height = 52;				char_infos[93].xoffset = -4;					char_infos[93].yoffset = 13;					char_infos[93].xadvance = 14;				
		char_infos[95].x = 132;					char_infos[95].y = 174;					char_infos[95].width = 30;				char_infos[95].height = 5;				char_infos[95].xoffset = -1;					char_infos[95].yoffset = 62;					char_infos[95].xadvance = 27;				
		char_infos[97].x = 184;					char_infos[97].y = 215;					char_infos[97].width = 35;				char_infos[97].height = 34;				char_infos[97].xoffset = 0;					char_infos[97].yoffset = 21;					char_infos[97].xadvance = 34;				
		char_infos[98].x = 268;					char_infos[98].y = 43;					char_infos[98].width = 35;				char_infos[98].height = 42;				char_infos[98].xoffset = -1;					char_infos[98].yoffset = 13;					char_infos[98].xadvance = 34;				
		char_infos[99].x = 252;					char_infos[99].y = 210;					char_infos[99].width = 33;				char_infos[99].height = 34;				char_infos[99].xoffset = 0;					char_infos[99].yoffset = 21;					char_infos[99].xadvance = 33;				
		char_infos[100].x = 231;					char_infos[100].y = 43;					char_infos[100].width = 37;				char_infos[100].height = 42;				char_infos[100].xoffset = 0;					char_infos[100].yoffset = 13;					char_infos[100].xadvance = 34;				
		char_infos[101].x = 219;					char_infos[101].y = 212;					char_infos[101].width = 33;				char_infos[101].height = 34;				char_infos[101].xoffset = 0;					char_infos[101].yoffset = 21;					char_infos[101].xadvance = 33;				
		char_infos[102].x = 295;					char_infos[102].y = 0;					char_infos[102].width = 19;				char_infos[102].height = 42;				char_infos[102].xoffset = 1;					char_infos[102].yoffset = 12;					char_infos[102].xadvance = 15;				
		char_infos[103].x = 133;					char_infos[103].y = 0;					char_infos[103].width = 36;				char_infos[103].height = 45;				char_infos[103].xoffset = 0;					char_infos[103].yoffset = 21;					char_infos[103].xadvance = 34;				
		char_infos[104].x = 162;					char_infos[104].y = 174;					char_infos[104].width = 31;				char_infos[104].height = 41;				char_infos[104].xoffset = -1;					char_infos[104].yoffset = 13;					char_infos[104].xadvance = 30;				
		char_infos[105].x = 107;					char_infos[105].y = 220;					char_infos[105].width = 13;				char_infos[105].height = 41;				char_infos[105].xoffset = -1;					char_infos[105].yoffset = 13;					char_infos[105].xadvance = 11;				
		char_infos[106].x = 40;					char_infos[106].y = 0;					char_infos[106].width = 23;				char_infos[106].height = 53;				char_infos[106].xoffset = -9;					char_infos[106].yoffset = 13;					char_infos[106].xadvance = 11;				
		char_infos[107].x = 0;					char_infos[107].y = 221;					char_infos[107].width = 29;				char_infos[107].height = 41;				char_infos[107].xoffset = -1;					char_infos[107].yoffset = 13;					char_infos[107].xadvance = 25;				
		char_infos[108].x = 120;					char_infos[108].y = 220;					char_infos[108].width = 13;				char_infos[108].height = 41;				char_infos[108].xoffset = -1;					char_infos[108].yoffset = 13;					char_infos[108].xadvance = 11;				
		char_infos[109].x = 73;					char_infos[109].y = 262;					char_infos[109].width = 52;				char_infos[109].height = 32;				char_infos[109].xoffset = -1;					char_infos[109].yoffset = 22;					char_infos[109].xadvance = 51;				
		char_infos[110].x = 169;					char_infos[110].y = 255;					char_infos[110].width = 31;				char_infos[110].height = 32;				char_infos[110].xoffset = -1;					char_infos[110].yoffset = 22;					char_infos[110].xadvance = 30;				
		char_infos[111].x = 285;					char_infos[111].y = 208;					char_infos[111].width = 33;				char_infos[111].height = 34;				char_infos[111].xoffset = 0;					char_infos[111].yoffset = 21;					char_infos[111].xadvance = 33;				
		char_infos[112].x = 42;					char_infos[112].y = 53;					char_infos[112].width = 37;				char_infos[112].height = 43;				char_infos[112].xoffset = -3;					char_infos[112].yoffset = 21;					char_infos[112].xadvance = 34;				
		char_infos[113].x = 79;					char_infos[113].y = 52;					char_infos[113].width = 35;				char_infos[113].height = 43;				char_infos[113].xoffset = 0;					char_infos[113].yoffset = 21;					char_infos[113].xadvance = 34;				
		char_infos[114].x = 52;					char_infos[114].y = 262;					char_infos[114].width = 21;				char_infos[114].height = 33;				char_infos[114].xoffset = -1;					char_infos[114].yoffset = 21;					char_infos[114].xadvance = 17;				
		char_infos[115].x = 0;					char_infos[115].y = 262;					char_infos[115].width = 21;				char_infos[115].height = 34;				char_infos[115].xoffset = -1;					char_infos[115].yoffset = 21;					char_infos[115].xadvance = 20;				
		char_infos[116].x = 74;					char_infos[116].y = 221;					char_infos[116].width = 19;				char_infos[116].height = 41;				char_infos[116].xoffset = 0;					char_infos[116].yoffset = 13;					char_infos[116].xadvance = 15;				
		char_infos[117].x = 21;					char_infos[117].y = 262;					char_infos[117].width = 31;				char_infos[117].height = 33;				char_infos[117].xoffset = 1;					char_infos[117].yoffset = 22;					char_infos[117].xadvance = 30;				
		char_infos[118].x = 231;					char_infos[118].y = 246;					char_infos[118].width = 29;				char_infos[118].height = 32;				char_infos[118].xoffset = -1;					char_infos[118].yoffset = 22;					char_infos[118].xadvance = 23;				
		char_infos[119].x = 125;					char_infos[119].y = 261;					char_infos[119].width = 44;				char_infos[119].height = 32;				char_infos[119].xoffset = -1;					char_infos[119].yoffset = 22;					char_infos[119].xadvance = 40;				
		char_infos[120].x = 200;					char_infos[120].y = 249;					char_infos[120].width = 31;				char_infos[120].height = 32;				char_infos[120].xoffset = -4;					char_infos[120].yoffset = 22;					char_infos[120].xadvance = 22;				
		char_infos[121].x = 94;					char_infos[121].y = 95;					char_infos[121].width = 30;				char_infos[121].height = 42;				char_infos[121].xoffset = -2;					char_infos[121].yoffset = 22;					char_infos[121].xadvance = 23;				

	}

    /// <summary>
    /// Maps UnityManager.iparticles 0 to 3 to a label; any other value, such as a negative or 4,
    /// gives "UNKNOWN". The texture getters below work the same way but only cover 0 to 2.
    /// </summary>
    public string GetParticles()
	{
		switch (UnityManager.iparticles)
		{
		case 0: return "LOW";
		case 1: return "MEDIUM";
		case 2: return "HIGH";
		case 3: return "VERY HIGH";
		}
		return "UNKNOWN";
	}
	
	public string GetUITextures()
	{
		switch (UnityManager.itexture_ui)
		{
		case 0: return "LOW";
		case 1: return "MEDIUM";
		case 2: return "HIGH";
		}
		return "UNKNOWN";
	}
		
	public string GetGameTextures()
	{
		switch (UnityManager.itexture)
		{
		case 0: return "LOW";
		case 1: return "MEDIUM";
		case 2: return "HIGH";
		}
		return "UNKNOWN";
	}

	/// <summary>
	/// Sensitivity levels start at 1, not 0, so a value of 0 shows "UNKNOWN" here, while the buffer
	/// getters below start at 0.
	/// </summary>
	public string GetLeftSensitivityName()
	{
		switch (input.ls_sensitivity)
		{
		case 1: return "LOW";
		case 2: return "MEDIUM";
		case 3: return "HIGH";
		case 4: return "VERY HIGH";
		}
		return "UNKNOWN";
	}
			
	/// <summary>
	/// Maps ls_buffer 0 to 3 to a width label; GetRightBufferName does the same for rs_buffer.
	/// </summary>
	public string GetLeftBufferName()
	{
		switch (input.ls_buffer)
		{
		case 0: return "NARROW";
		case 1: return "NORMAL";
		case 2: return "WIDE";
		case 3: return "VERY WIDE";
		}
		return "UNKNOWN";
	}
		
	public string GetRightSensitivityName()
	{
		switch (input.rs_sensitivity)
		{
		case 1: return "LOW";
		case 2: return "MEDIUM";
		case 3: return "HIGH";
		case 4: return "VERY HIGH";
		}
		return "UNKNOWN";
	}
			
	public string GetRightBufferName()
	{
		switch (input.rs_buffer)
		{
		case 0: return "NARROW";
		case 1: return "NORMAL";
		case 2: return "WIDE";
		case 3: return "VERY WIDE";
		}
		return "UNKNOWN";
	}
					
	public string GetControlTypeName()
	{		
		if (input.dynamic_controls == true) return "DYNAMIC";
		return "STATIC";
	}

	/// <summary>
	/// Indexes upgrade_desc directly with no range check, so an out-of-range num throws instead of
	/// returning a default; GetUpgradeNames behaves the same.
	/// </summary>
	public string GetUpgradeDesc(int num)
	{
		return upgrade_desc[num];
	}
		
	public string GetUpgradeNames(int num)
	{
		return upgrade_names[num];
	}
	
	public int GetUpgradeValue(int num)
	{
		return player_manager.player[0].GetUpgradeValue(num);
	}
		
	/// <summary>
	/// Counts only player 0's used slots; for example, with total_upgrades 10 and 3 slots used, it
	/// returns 7.
	/// </summary>
	public int GetUpgradesLeft()
	{
		return total_upgrades - player_manager.player[0].UsedUpgradeSlots();
	}
	
	/// <summary>
	/// Only records the request; nothing changes until the next UpdateMusicTrack call compares it
	/// with music_track_playing.
	/// </summary>
	public void PlayMusicTrack(int track)
	{
		music_track_next = track;
	}

	/// <summary>
	/// Meant to be called repeatedly. It starts a newly requested track once, then ramps the volume
	/// up on later calls.
	/// </summary>
	public void UpdateMusicTrack()
	{
		// On a track change, music_fade is reset to 1 and the new track becomes current, so the
		// next call takes the else branch. That branch raises music_volume by FRAMETIME*2 per
		// call, capped at 1. For example, with FRAMETIME 1/60 it climbs from 0 to 1 in 30 calls.
		if (music_track_next != music_track_playing)
		{			
			audio.PlayMusic(music_track_next);
			music_fade = 1.0f;
			music_track_playing = music_track_next;
		}
		else music_volume = Mathf.Min(1.0f, music_volume + FRAMETIME*2);
			
		// The applied volume is the product of the two factors, so it is pushed to audio on every
		// call, even when nothing changed.
		audio.AdjustMusicVolume(music_fade * music_volume);
	}
		
	/// <summary>
	/// Zeroes every per-type sound counter in one place so the counts can start again from zero.
	/// </summary>
	public void ResetSoundCounts()
	{
		sound_spawn = 0;
		sound_hit = 0;
		sound_shield = 0;
		sound_small_die = 0;
		sound_large_die = 0;
		sound_bullet_die = 0;
		sound_shield_die = 0;
		sound_reflect_die = 0;
		sound_player_overheat = 0;
		sound_player_spawn = 0;
	}

	/// <summary>
	/// Shows an achievement notice on UI layer 1, offset 460 to the right of the centre line and
	/// 130 below TOP_OFFSET.
	/// </summary>
	public void NewAchievement(string s, int id)
	{
		// Position works out as SCREEN_CENTER plus (460, 130 - TOP_OFFSET).
		int i = ui_manager[1].CreateUIElement(SCREEN_CENTER - new Vector2(0,TOP_OFFSET-130) + new Vector2(460,0), 8100, UIElementType.ACHIEVEMENT_ADD, s);
		
		if (i > -1)
		{
			ui_manager[1].ui_element[i].flash = true;
			ui_manager[1].ui_element[i].death_timer = 5.0f;
			// Each notice takes the current achieve_timer value, and the counter then grows by 5.
			// Notices created one after another therefore get values such as 0, 5 and 10, which
			// keeps them apart.
			ui_manager[1].ui_element[i].anim_state4 = achieve_timer;
			achieve_timer += 5;
		}
	}
		
	/// <summary>
	/// Sets startup state. Defaults are assigned before LoadFromDevice, so anything it restores
	/// replaces them, and the values derived afterwards use the loaded state.
	/// </summary>
	public void InitializeGlobals()
	{
		// Created first, before the alternating table below is filled through RandomBool.
		random = new Random();
		
		bloom_settings = 0;
				
		// Twenty random flags chosen once at startup; indices 0 to 19 are valid.
		alternating = new bool[20];
		for (int i=0;i<20;i++) alternating[i] = RandomBool();
									
		// Receives this game instance; the counter methods below call into it, so it must exist
		// before any kill or score is recorded.
		achievements = new Achievements(this);
		
		option_sfx = true;
		option_music = 1;
		option_icloud = true;
		option_autofire = true;
		option_xcam = true;
		cheats = false;

		stats = new Stats();
		// Loading happens after stats is created and after the option defaults above are set.
		LoadFromDevice();
		// Computed before the tutorial check below, which reads composite_score.
		CalculateCompositeScore();

		// Forces the tutorial back on for players with little progress. For example,
		// high_wave_unlocked 3 and composite_score 150000 turn it on; wave 5 or a score of 200000
		// or more leaves the stored choice alone.
		if (show_tutorial == false && stats.high_wave_unlocked < 5 && composite_score < 200000) show_tutorial = true;	
				
		// True only when more_games_version is negative.
		more_games_new = 0 > more_games_version;
		
		// Derived after loading so the audio state follows the restored options: sound effects are
		// either full or silent, and music is on for any option_music above 0.
		audio.volume_fx = option_sfx == true ? 1.0f : 0.0f;
		audio.music_enabled = option_music > 0;
				
		pause_hide = false;
		half_speed = false;
		pulse_out = 0;
		pulse = 0;
		score_total = 0;
		
		// Clears SCOREBOARDS*5 entries; recent_scores must hold at least that many.
		for (int i=0;i<SCOREBOARDS*5;i++) recent_scores[i] = 0;
				
		// Each darker variant is halfway between its base colour and C_black, channel by channel.
		// For example, a red channel of 1.0 against 0 in C_black gives 0.5.
		C_eA0 = Color.Lerp(C_eA, C_black, 0.5f);
		C_eB0 = Color.Lerp(C_eB, C_black, 0.5f);
		C_eC0 = Color.Lerp(C_eC, C_black, 0.5f);
		C_eD0 = Color.Lerp(C_eD, C_black, 0.5f);
		C_eE0 = Color.Lerp(C_eE, C_black, 0.5f);
		C_eF0 = Color.Lerp(C_eF, C_black, 0.5f);
		C_eG0 = Color.Lerp(C_eG, C_black, 0.5f);
		C_eH0 = Color.Lerp(C_eH, C_black, 0.5f);
		C_eI0 = Color.Lerp(C_eI, C_black, 0.5f);
		C_eJ0 = Color.Lerp(C_eJ, C_black, 0.5f);
		C_eK0 = Color.Lerp(C_eK, C_black, 0.5f);
		C_eL0 = Color.Lerp(C_eL, C_black, 0.5f);
		C_eM0 = Color.Lerp(C_eM, C_black, 0.5f);
		C_eN0 = Color.Lerp(C_eN, C_black, 0.5f);
	}
	
	public string GetPauseTips2(int num)
	{
		return pause_tips_body2[num];
	}
	
	public string GetPauseTips1(int num)
	{
		return pause_tips_body1[num];
	}

	/// <summary>
	/// Valid challenge indices are 0 to 4; any other value, including a negative one, gives an
	/// empty string rather than a label.
	/// </summary>
	public string GetChallengeName(int c)
	{
		switch (c)
		{
		case 0: return "PURSUIT";
		case 1: return "DIVISION";
		case 2: return "ENTROPY";
		case 3: return "FIREPOWER";
		case 4: return "FOCUS";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Currently only recomputes composite_score.
	/// </summary>
	public void UpdateAllLeaderboards()
	{
		CalculateCompositeScore();
	}

	/// <summary>
	/// Maps 0 to 2 to a heading; any other value gives an empty string.
	/// </summary>
	public string GetScoreboardName(int sb)
	{
		switch (sb)
		{
		case 0: return "LOCAL SCOREBOARD";
		case 1: return "GLOBAL SCOREBOARD - ALL TIME";
		case 2: return "GLOBAL SCOREBOARD - LAST 7 DAYS";
		}
		return string.Empty;
	}

	public void LoadGoalScores()
	{
		// Stats slots are offset by one from challenge indices, so challenge 0 reads slot 1. A
		// negative challenge, which AddScore treats as outside any challenge, reads slot 0 when it
		// is -1.
		player_score = stats.GetPlayerBestScore(challenge+1);
	}
	
	/// <summary>
	/// Fills challenge_scores and challenge_extra for indices 0 to CHALLENGES-1 from stats slots 1
	/// to CHALLENGES, using the same offset as LoadGoalScores.
	/// </summary>
	public void LoadChallengeScores()
	{
		for (int i=0;i<CHALLENGES;i++)
		{
			challenge_scores[i] = stats.GetPlayerBestScore(i+1);
			challenge_extra[i] = stats.GetPlayerBestExtra(i+1);
		}
	}

	public void AddBombDetonate()
	{
		// The bonus grows by 100 per earlier detonation: the first gives 1000 and the third 1200,
		// before AddScore applies the multiplier. The counter is raised only after the bonus is
		// worked out.
		AddScore(1000+bombs_detonated*100, true);
		bombs_detonated++;
			
		// Passes the new running total as a maximum-style value for achievement 5, and adds one to
		// achievement 6.
		achievements.AchieveMax(5, bombs_detonated);
		achievements.AchieveAdd(6);
	}
	
	public void AddExtraLife()
	{
		num_lives++;
		
		// The singular "LIFE" is used only when exactly one life remains, as in "EXTRA LIFE! 1
		// LIFE REMAINING".
		int i = ui_manager[0].CreateUIElement(SCREEN_CENTER - new Vector2(0,TOP_OFFSET),8001,UIElementType.JUST_TEXT,"EXTRA LIFE! " + num_lives.ToString() + (num_lives != 1 ? " LIVES" : " LIFE") + " REMAINING");
		// CreateUIElement returns -1 when the layer is full; the life is still added.
		if (i > -1) ui_manager[0].ui_element[i].death_timer = 3.0f;
		// Recorded even if the message could not be shown.
		achievements.AchieveAdd(10);
	}
	
	/// <summary>
	/// b is the number of enemies killed by one bomb. It is added to the total, and combo_biggest
	/// and achievement 4 are updated only when b beats the previous record.
	/// </summary>
	public void BombKill(int b)
	{
		total_bomb_kills += b;
		
		if (b > combo_biggest)
		{
			combo_biggest = b;
			achievements.AchieveMax(4, combo_biggest);
		}
	}
	
	/// <summary>
	/// Updates the lifetime total and its achievements, the per-run kill count, and the counter
	/// that drops bombs.
	/// </summary>
	public void AddEnemyKill()
	{
		total_enemies_killed++;
		
		achievements.AchieveMax(3, total_enemies_killed);
		achievements.AchieveAdd(2);

		enemies_killed++;
		bomb_kills++;
		
		// Every d_bomb_goal kills, a bomb item is placed at a random arena position and the
		// counter restarts at 0. For example, with a goal of 50, kills 50, 100 and 150 each
		// produce one bomb.
		if (bomb_kills >= d_bomb_goal) {item_manager.CreateItem(RandomArenaPosition(100,300), ItemType.BOMB); bomb_kills = 0;}
	}
	
	/// <summary>
	/// score_multiplier is kept in tenths: 10 means 1.0x. score_mult_fade is set to 1 so FadeUI can
	/// fade the display out again.
	/// </summary>
	public void AddScoreMultiplier(int amount)
	{
		score_multiplier += amount;
		score_mult_fade = 1.0f;
		
		achievements.AchieveAdd(9);
		
		// The label splits the tenths value, so 15 is shown as "1.5x" and 20 as "2.0x".
		int i = ui_manager[0].CreateUIElement(SCREEN_CENTER + new Vector2(0,TOP_OFFSET),UIManager.SORT_MEDIUM3,UIElementType.JUST_TEXT2,"MULTIPLIER INCREASE - "+(score_multiplier/10).ToString()+"."+(score_multiplier%10).ToString()+"x");
		ui_manager[0].ui_element[i].death_timer = 3.0f;
	}
	
	/// <summary>
	/// Adds s to the run total while at least one of the two players is alive; otherwise the call
	/// does nothing at all.
	/// </summary>
	public void AddScore(int s, bool mult)
	{	
		if (player_manager.player[0].alive || player_manager.player[1].alive)				
		{
			// In practice mode nothing is added, but a positive s still sets score_recent_fade
			// below.
			if (practice == false)
			{
				if (mult==true)
				{
					// Divides before multiplying with integers, so values under 10 become 0. For
					// example, s 25 with score_multiplier 15 gives 25/10 = 2, then 2*15 = 30.
					s /= 10;
					s *= score_multiplier;
				}
				
				score_total += s;
				// player_score starts from the best loaded from stats and is pushed up as soon as
				// the run beats it.
				if (score_total > player_score) player_score = score_total;
				
				// Extra-life drops happen only outside challenges, when challenge is negative.
				// Drop1UP doubles next_life_score, so one crossing gives one drop.
				if (challenge < 0 && score_total > next_life_score) Drop1UP();
			}
			
			// to pulse display		
			if (s > 0) score_recent_fade = 1.0f;
		}
	}
				
	public void Drop1UP()
	{
		// Doubles the threshold before dropping the item, so the gaps keep growing. For example,
		// 50000, then 100000, then 200000.
		next_life_score *= 2;
		item_manager.CreateItem(RandomArenaPosition(100,200), ItemType.EXTRA);
	}
	
	public int SparkScore()
	{
		// Rounds sparks up to the next multiple of 5 using integer division: 12 gives 16/5*5 = 15,
		// 10 stays 10, and 0 stays 0.
		return (sparks+4) / 5 * 5;
	}
		
	/// <summary>
	/// Lowers each fade value toward 0 and clamps it there. score_recent_fade drops by FRAMETIME*3
	/// per call, so from 1 it takes 1/(3*FRAMETIME) calls. wave_change_fade and score_mult_fade
	/// drop at FRAMETIME*0.5, six times slower, and scoreboard_change_fade drops by FRAMETIME.
	/// </summary>
	public void FadeUI()
	{
		score_recent_fade = Mathf.Max(0,score_recent_fade - FRAMETIME*3);
		wave_change_fade = Mathf.Max(0,wave_change_fade - FRAMETIME*0.5f);
		scoreboard_change_fade = Mathf.Max(0,scoreboard_change_fade - FRAMETIME);
		score_mult_fade = Mathf.Max(0,score_mult_fade - FRAMETIME*0.5f);
	}
}
}
