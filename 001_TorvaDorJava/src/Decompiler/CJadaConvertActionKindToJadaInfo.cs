/*
 * Maps an action-kind number to an int through a fixed 53-entry table that the static constructor
 * fills once and nothing changes afterwards.
 */
using TorvaDor.Java;

namespace TorvaDor.Java.Decompiler
{
	public sealed class CJadaConvertActionKindToJadaInfo
	{
		private static int[] _conv_act_kinds_array;

		static CJadaConvertActionKindToJadaInfo()
		{
			// Values mix single bits such as 32, 64 and 128 with wider ones such as 511 and 31;
			// many indexes hold 0, so a result of 0 does not tell which kind was asked for.
			_conv_act_kinds_array = new int[53] ;
			_conv_act_kinds_array[0] = 0;
			_conv_act_kinds_array[1] = 0;
			_conv_act_kinds_array[2] = 0;
			_conv_act_kinds_array[3] = 32;
			_conv_act_kinds_array[4] = 64;
			_conv_act_kinds_array[5] = 128;
			_conv_act_kinds_array[6] = 0;
			_conv_act_kinds_array[7] = 0;
			_conv_act_kinds_array[8] = 511;
			_conv_act_kinds_array[9] = 32;
			_conv_act_kinds_array[10] = 64;
			_conv_act_kinds_array[11] = 128;
			_conv_act_kinds_array[12] = 0;
			_conv_act_kinds_array[13] = 31;
			_conv_act_kinds_array[14] = 32;
			_conv_act_kinds_array[15] = 64;
			_conv_act_kinds_array[16] = 128;
			_conv_act_kinds_array[17] = 0;
			_conv_act_kinds_array[18] = 16;
			_conv_act_kinds_array[19] = 64;
			_conv_act_kinds_array[20] = 32;
			_conv_act_kinds_array[21] = 128;
			_conv_act_kinds_array[22] = 26;
			_conv_act_kinds_array[23] = 28;
			_conv_act_kinds_array[24] = 24;
			_conv_act_kinds_array[25] = 16;
			_conv_act_kinds_array[26] = 64;
			_conv_act_kinds_array[27] = 32;
			_conv_act_kinds_array[28] = 128;
			_conv_act_kinds_array[29] = 2;
			_conv_act_kinds_array[30] = 4;
			_conv_act_kinds_array[31] = 8;
			_conv_act_kinds_array[32] = 0;
			_conv_act_kinds_array[33] = 0;
			_conv_act_kinds_array[34] = 4;
			_conv_act_kinds_array[35] = 2;
			_conv_act_kinds_array[36] = 1;
			_conv_act_kinds_array[37] = 5;
			_conv_act_kinds_array[38] = 6;
			_conv_act_kinds_array[39] = 0;
			// Entries 40 to 48 run from 0 to 8 in order, while entries 49 to 51 hold 11, 10 and 9
			// in reverse.
			_conv_act_kinds_array[40] = 0;
			_conv_act_kinds_array[41] = 1;
			_conv_act_kinds_array[42] = 2;
			_conv_act_kinds_array[43] = 3;
			_conv_act_kinds_array[44] = 4;
			_conv_act_kinds_array[45] = 5;
			_conv_act_kinds_array[46] = 6;
			_conv_act_kinds_array[47] = 7;
			_conv_act_kinds_array[48] = 8;
			_conv_act_kinds_array[49] = 11;
			_conv_act_kinds_array[50] = 10;
			_conv_act_kinds_array[51] = 9;
			_conv_act_kinds_array[52] = 0;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static int get_ConvInfo(int act_kind)
		{
			// There is no range check, so an act_kind below 0 or above 52 throws
			// IndexOutOfRangeException; get_ConvInfo(8) returns 511 and get_ConvInfo(37) returns
			// 5.
			return _conv_act_kinds_array[act_kind];
		}
	}
}
