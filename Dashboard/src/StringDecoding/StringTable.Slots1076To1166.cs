/*
 * Returns the strings for slots 1076 to 1166 of StringTable, one static accessor per slot, all
 * built on the shared Cache array and the DecodeString method. Each accessor reads Cache at its
 * own slot number and calls DecodeString only when that entry is null, passing the slot number and
 * two more integers. Across the file, each call's second argument equals the previous call's
 * second argument plus its third. The pairs therefore form one unbroken run from 20169 to 21708,
 * with no gaps or overlaps. Callers need no set order, because each accessor reads only its own
 * slot.
 */
namespace StringDecoding
{

internal partial class StringTable
{
	/// <summary>
	/// The run starts here at 20169 with a third argument of 3, so slot 1077 must start at 20169 +
	/// 3 = 20172. Changing any third argument in this file means shifting the second argument of
	/// every later call by the same amount to keep the run contiguous.
	/// </summary>
	public static string GetString1076()
	{
		// The null-coalescing operator returns a non-null Cache entry without calling
		// DecodeString. Only a null slot reaches the decode call, and its result goes straight
		// back to the caller, null included.
		return Cache[1076] ?? DecodeString(1076, 20169, 3);
	}

	/// <summary>
	/// A new accessor copied from this pattern needs three numbers kept in step: the Cache index,
	/// the same value as the first argument, and a second argument equal to the previous call's
	/// second plus third.
	/// </summary>
	public static string GetString1077()
	{
		return Cache[1077] ?? DecodeString(1077, 20172, 9);
	}

	public static string GetString1078()
	{
		// A third argument of 1 is the smallest in the file, and it still advances the run: 20181
		// + 1 = 20182 becomes the start for slot 1079.
		return Cache[1078] ?? DecodeString(1078, 20181, 1);
	}

	public static string GetString1079()
	{
		return Cache[1079] ?? DecodeString(1079, 20182, 19);
	}

	public static string GetString1080()
	{
		return Cache[1080] ?? DecodeString(1080, 20201, 2);
	}

	public static string GetString1081()
	{
		return Cache[1081] ?? DecodeString(1081, 20203, 20);
	}

	public static string GetString1082()
	{
		return Cache[1082] ?? DecodeString(1082, 20223, 12);
	}

	public static string GetString1083()
	{
		return Cache[1083] ?? DecodeString(1083, 20235, 11);
	}

	public static string GetString1084()
	{
		return Cache[1084] ?? DecodeString(1084, 20246, 13);
	}

	public static string GetString1085()
	{
		return Cache[1085] ?? DecodeString(1085, 20259, 21);
	}

	public static string GetString1086()
	{
		return Cache[1086] ?? DecodeString(1086, 20280, 24);
	}

	public static string GetString1087()
	{
		return Cache[1087] ?? DecodeString(1087, 20304, 15);
	}

	public static string GetString1088()
	{
		return Cache[1088] ?? DecodeString(1088, 20319, 13);
	}

	public static string GetString1089()
	{
		return Cache[1089] ?? DecodeString(1089, 20332, 5);
	}

	public static string GetString1090()
	{
		return Cache[1090] ?? DecodeString(1090, 20337, 8);
	}

	public static string GetString1091()
	{
		return Cache[1091] ?? DecodeString(1091, 20345, 7);
	}

	public static string GetString1092()
	{
		return Cache[1092] ?? DecodeString(1092, 20352, 4);
	}

	public static string GetString1093()
	{
		return Cache[1093] ?? DecodeString(1093, 20356, 27);
	}

	public static string GetString1094()
	{
		return Cache[1094] ?? DecodeString(1094, 20383, 7);
	}

	public static string GetString1095()
	{
		return Cache[1095] ?? DecodeString(1095, 20390, 8);
	}

	public static string GetString1096()
	{
		return Cache[1096] ?? DecodeString(1096, 20398, 21);
	}

	public static string GetString1097()
	{
		return Cache[1097] ?? DecodeString(1097, 20419, 7);
	}

	public static string GetString1098()
	{
		return Cache[1098] ?? DecodeString(1098, 20426, 24);
	}

	public static string GetString1099()
	{
		return Cache[1099] ?? DecodeString(1099, 20450, 10);
	}

	public static string GetString1100()
	{
		return Cache[1100] ?? DecodeString(1100, 20460, 19);
	}

	public static string GetString1101()
	{
		// Slot 1101 passes 46, so the next start is 20479 + 46 = 20525, which is the second
		// argument of slot 1102.
		return Cache[1101] ?? DecodeString(1101, 20479, 46);
	}

	public static string GetString1102()
	{
		return Cache[1102] ?? DecodeString(1102, 20525, 27);
	}

	public static string GetString1103()
	{
		return Cache[1103] ?? DecodeString(1103, 20552, 7);
	}

	public static string GetString1104()
	{
		return Cache[1104] ?? DecodeString(1104, 20559, 35);
	}

	public static string GetString1105()
	{
		return Cache[1105] ?? DecodeString(1105, 20594, 24);
	}

	public static string GetString1106()
	{
		return Cache[1106] ?? DecodeString(1106, 20618, 31);
	}

	public static string GetString1107()
	{
		return Cache[1107] ?? DecodeString(1107, 20649, 39);
	}

	public static string GetString1108()
	{
		return Cache[1108] ?? DecodeString(1108, 20688, 39);
	}

	public static string GetString1109()
	{
		return Cache[1109] ?? DecodeString(1109, 20727, 45);
	}

	public static string GetString1110()
	{
		// Slots 1110 through 1113 each pass 59, so their second arguments step by exactly 59:
		// 20772, 20831, 20890, 20949. Slot 1114 then picks up at 20949 + 59 = 21008.
		return Cache[1110] ?? DecodeString(1110, 20772, 59);
	}

	public static string GetString1111()
	{
		return Cache[1111] ?? DecodeString(1111, 20831, 59);
	}

	public static string GetString1112()
	{
		return Cache[1112] ?? DecodeString(1112, 20890, 59);
	}

	public static string GetString1113()
	{
		return Cache[1113] ?? DecodeString(1113, 20949, 59);
	}

	public static string GetString1114()
	{
		return Cache[1114] ?? DecodeString(1114, 21008, 26);
	}

	public static string GetString1115()
	{
		return Cache[1115] ?? DecodeString(1115, 21034, 3);
	}

	public static string GetString1116()
	{
		return Cache[1116] ?? DecodeString(1116, 21037, 3);
	}

	public static string GetString1117()
	{
		return Cache[1117] ?? DecodeString(1117, 21040, 5);
	}

	public static string GetString1118()
	{
		return Cache[1118] ?? DecodeString(1118, 21045, 12);
	}

	public static string GetString1119()
	{
		return Cache[1119] ?? DecodeString(1119, 21057, 11);
	}

	public static string GetString1120()
	{
		return Cache[1120] ?? DecodeString(1120, 21068, 3);
	}

	public static string GetString1121()
	{
		// The 37 here moves the next start from 21071 to 21108. Slots 1122 and 1123 then each pass
		// 19, giving 21127 and 21146.
		return Cache[1121] ?? DecodeString(1121, 21071, 37);
	}

	public static string GetString1122()
	{
		return Cache[1122] ?? DecodeString(1122, 21108, 19);
	}

	public static string GetString1123()
	{
		return Cache[1123] ?? DecodeString(1123, 21127, 19);
	}

	public static string GetString1124()
	{
		return Cache[1124] ?? DecodeString(1124, 21146, 9);
	}

	public static string GetString1125()
	{
		return Cache[1125] ?? DecodeString(1125, 21155, 4);
	}

	public static string GetString1126()
	{
		return Cache[1126] ?? DecodeString(1126, 21159, 3);
	}

	public static string GetString1127()
	{
		return Cache[1127] ?? DecodeString(1127, 21162, 7);
	}

	public static string GetString1128()
	{
		return Cache[1128] ?? DecodeString(1128, 21169, 9);
	}

	public static string GetString1129()
	{
		return Cache[1129] ?? DecodeString(1129, 21178, 11);
	}

	public static string GetString1130()
	{
		return Cache[1130] ?? DecodeString(1130, 21189, 11);
	}

	public static string GetString1131()
	{
		return Cache[1131] ?? DecodeString(1131, 21200, 11);
	}

	public static string GetString1132()
	{
		return Cache[1132] ?? DecodeString(1132, 21211, 6);
	}

	public static string GetString1133()
	{
		return Cache[1133] ?? DecodeString(1133, 21217, 9);
	}

	public static string GetString1134()
	{
		return Cache[1134] ?? DecodeString(1134, 21226, 11);
	}

	public static string GetString1135()
	{
		return Cache[1135] ?? DecodeString(1135, 21237, 4);
	}

	public static string GetString1136()
	{
		return Cache[1136] ?? DecodeString(1136, 21241, 6);
	}

	public static string GetString1137()
	{
		return Cache[1137] ?? DecodeString(1137, 21247, 6);
	}

	public static string GetString1138()
	{
		return Cache[1138] ?? DecodeString(1138, 21253, 4);
	}

	public static string GetString1139()
	{
		return Cache[1139] ?? DecodeString(1139, 21257, 4);
	}

	public static string GetString1140()
	{
		return Cache[1140] ?? DecodeString(1140, 21261, 6);
	}

	public static string GetString1141()
	{
		return Cache[1141] ?? DecodeString(1141, 21267, 8);
	}

	public static string GetString1142()
	{
		return Cache[1142] ?? DecodeString(1142, 21275, 9);
	}

	public static string GetString1143()
	{
		return Cache[1143] ?? DecodeString(1143, 21284, 11);
	}

	public static string GetString1144()
	{
		return Cache[1144] ?? DecodeString(1144, 21295, 28);
	}

	public static string GetString1145()
	{
		return Cache[1145] ?? DecodeString(1145, 21323, 19);
	}

	public static string GetString1146()
	{
		return Cache[1146] ?? DecodeString(1146, 21342, 16);
	}

	public static string GetString1147()
	{
		// This is the second slot with a third argument of 1, taking the run from 21358 to 21359
		// for slot 1148.
		return Cache[1147] ?? DecodeString(1147, 21358, 1);
	}

	public static string GetString1148()
	{
		return Cache[1148] ?? DecodeString(1148, 21359, 32);
	}

	public static string GetString1149()
	{
		return Cache[1149] ?? DecodeString(1149, 21391, 24);
	}

	public static string GetString1150()
	{
		return Cache[1150] ?? DecodeString(1150, 21415, 13);
	}

	public static string GetString1151()
	{
		return Cache[1151] ?? DecodeString(1151, 21428, 15);
	}

	public static string GetString1152()
	{
		return Cache[1152] ?? DecodeString(1152, 21443, 11);
	}

	public static string GetString1153()
	{
		return Cache[1153] ?? DecodeString(1153, 21454, 8);
	}

	public static string GetString1154()
	{
		return Cache[1154] ?? DecodeString(1154, 21462, 9);
	}

	public static string GetString1155()
	{
		return Cache[1155] ?? DecodeString(1155, 21471, 8);
	}

	public static string GetString1156()
	{
		return Cache[1156] ?? DecodeString(1156, 21479, 9);
	}

	public static string GetString1157()
	{
		return Cache[1157] ?? DecodeString(1157, 21488, 14);
	}

	public static string GetString1158()
	{
		return Cache[1158] ?? DecodeString(1158, 21502, 8);
	}

	public static string GetString1159()
	{
		return Cache[1159] ?? DecodeString(1159, 21510, 12);
	}

	public static string GetString1160()
	{
		return Cache[1160] ?? DecodeString(1160, 21522, 8);
	}

	public static string GetString1161()
	{
		return Cache[1161] ?? DecodeString(1161, 21530, 6);
	}

	public static string GetString1162()
	{
		// At 65, this third argument is the largest in the file. It gives 21536 + 65 = 21601,
		// which is exactly where slot 1163 starts.
		return Cache[1162] ?? DecodeString(1162, 21536, 65);
	}

	public static string GetString1163()
	{
		return Cache[1163] ?? DecodeString(1163, 21601, 33);
	}

	public static string GetString1164()
	{
		return Cache[1164] ?? DecodeString(1164, 21634, 10);
	}

	public static string GetString1165()
	{
		// Slot 1165 passes 47, so 21644 + 47 = 21691 is the second argument of slot 1166.
		return Cache[1165] ?? DecodeString(1165, 21644, 47);
	}

	/// <summary>
	/// The last accessor here gives 21691 + 17 = 21708, the end of the contiguous run that starts
	/// at 20169 with slot 1076.
	/// </summary>
	public static string GetString1166()
	{
		// As in every other accessor in this file, the slot number appears twice, as the Cache
		// index and as the first argument. Editing one without the other leaves the cache check
		// and the decode call pointing at different slots.
		return Cache[1166] ?? DecodeString(1166, 21691, 17);
	}
}

}
