/*
 * Returns numbered strings. Each accessor returns the entry at its own index in the shared Cache
 * array when that entry is not null, and otherwise calls DecodeString with the same index and two
 * more numbers. In every call the first DecodeString argument equals the method's numeric suffix
 * and the Cache index it reads, so entry n is always checked and produced under one key. The other
 * two arguments chain: each call's second argument is the previous call's second plus its third.
 * The calls therefore cover back-to-back spans from 5503 to 12302 with no gap or overlap. The only
 * state these accessors read directly is Cache.
 */
namespace StringDecoding;

internal partial class StringTable
{
	/// <summary>
	/// Only a null Cache[359] reaches DecodeString. Any non-null entry is returned at once, so
	/// whatever already sits at that index takes precedence over a fresh call. Chain check: this
	/// span starts at 5503 and has length 11, so it ends at 5503 + 11 = 5514. That is exactly the
	/// second argument of the next accessor.
	/// </summary>
	public static string CachedString359() => Cache[359] ?? DecodeString(359, 5503, 11);
	/// <summary>
	/// The null test and the DecodeString call are two separate steps, not one atomic operation.
	/// Two threads that both read a null Cache[360] will each call DecodeString(360, 5514, 18). Any
	/// code that relies on a single call per index must not assume the ?? operator gives that
	/// guarantee.
	/// </summary>
	public static string CachedString360() => Cache[360] ?? DecodeString(360, 5514, 18);
	public static string CachedString361() => Cache[361] ?? DecodeString(361, 5532, 31);
	/// <summary>
	/// The longer spans follow the same arithmetic as the short ones: 5563 + 52 = 5615, which is
	/// where accessor 363 begins. A span's length has no effect on how the accessor itself behaves;
	/// it is only passed through to DecodeString.
	/// </summary>
	public static string CachedString362() => Cache[362] ?? DecodeString(362, 5563, 52);
	public static string CachedString363() => Cache[363] ?? DecodeString(363, 5615, 12);
	public static string CachedString364() => Cache[364] ?? DecodeString(364, 5627, 6);
	/// <summary>
	/// The starts are cumulative. Changing the third argument of any accessor moves the end of its
	/// span, and every later second argument would then have to shift by the same difference to
	/// keep the spans contiguous. For example, raising 365's length from 9 to 10 would move 366's
	/// start from 5642 to 5643, and so on down the list.
	/// </summary>
	public static string CachedString365() => Cache[365] ?? DecodeString(365, 5633, 9);
	public static string CachedString366() => Cache[366] ?? DecodeString(366, 5642, 8);
	public static string CachedString367() => Cache[367] ?? DecodeString(367, 5650, 11);
	public static string CachedString368() => Cache[368] ?? DecodeString(368, 5661, 9);
	public static string CachedString369() => Cache[369] ?? DecodeString(369, 5670, 8);
	public static string CachedString370() => Cache[370] ?? DecodeString(370, 5678, 13);
	/// <summary>
	/// Four spans in a row, traced: 5691 + 37 = 5728, then 5728 + 46 = 5774, then 5774 + 29 = 5803,
	/// then 5803 + 96 = 5899. Each sum matches the next accessor's second argument exactly.
	/// </summary>
	public static string CachedString371() => Cache[371] ?? DecodeString(371, 5691, 37);
	public static string CachedString372() => Cache[372] ?? DecodeString(372, 5728, 46);
	public static string CachedString373() => Cache[373] ?? DecodeString(373, 5774, 29);
	/// <summary>
	/// Length 96 is one of the larger spans in this run, yet accessor 375 still starts immediately
	/// at 5899. Span size never leaves room between entries.
	/// </summary>
	public static string CachedString374() => Cache[374] ?? DecodeString(374, 5803, 96);
	public static string CachedString375() => Cache[375] ?? DecodeString(375, 5899, 14);
	public static string CachedString376() => Cache[376] ?? DecodeString(376, 5913, 16);
	public static string CachedString377() => Cache[377] ?? DecodeString(377, 5929, 6);
	public static string CachedString378() => Cache[378] ?? DecodeString(378, 5935, 52);
	/// <summary>
	/// Index, method suffix and Cache slot stay in lockstep here as everywhere: 379 reads
	/// Cache[379] and passes 379 first. Copying a line to add an accessor without updating all
	/// three numbers would make it read one slot but produce another.
	/// </summary>
	public static string CachedString379() => Cache[379] ?? DecodeString(379, 5987, 12);
	public static string CachedString380() => Cache[380] ?? DecodeString(380, 5999, 9);
	public static string CachedString381() => Cache[381] ?? DecodeString(381, 6008, 6);
	public static string CachedString382() => Cache[382] ?? DecodeString(382, 6014, 9);
	public static string CachedString383() => Cache[383] ?? DecodeString(383, 6023, 14);
	public static string CachedString384() => Cache[384] ?? DecodeString(384, 6037, 8);
	public static string CachedString385() => Cache[385] ?? DecodeString(385, 6045, 10);
	public static string CachedString386() => Cache[386] ?? DecodeString(386, 6055, 14);
	public static string CachedString387() => Cache[387] ?? DecodeString(387, 6069, 13);
	public static string CachedString388() => Cache[388] ?? DecodeString(388, 6082, 15);
	/// <summary>
	/// 6097 + 65 = 6162, which matches accessor 390's start. A long span in the middle of short
	/// ones does not change the stepping rule.
	/// </summary>
	public static string CachedString389() => Cache[389] ?? DecodeString(389, 6097, 65);
	public static string CachedString390() => Cache[390] ?? DecodeString(390, 6162, 12);
	public static string CachedString391() => Cache[391] ?? DecodeString(391, 6174, 13);
	public static string CachedString392() => Cache[392] ?? DecodeString(392, 6187, 53);
	public static string CachedString393() => Cache[393] ?? DecodeString(393, 6240, 10);
	public static string CachedString394() => Cache[394] ?? DecodeString(394, 6250, 17);
	public static string CachedString395() => Cache[395] ?? DecodeString(395, 6267, 14);
	public static string CachedString396() => Cache[396] ?? DecodeString(396, 6281, 14);
	public static string CachedString397() => Cache[397] ?? DecodeString(397, 6295, 12);
	public static string CachedString398() => Cache[398] ?? DecodeString(398, 6307, 12);
	public static string CachedString399() => Cache[399] ?? DecodeString(399, 6319, 17);
	public static string CachedString400() => Cache[400] ?? DecodeString(400, 6336, 16);
	public static string CachedString401() => Cache[401] ?? DecodeString(401, 6352, 13);
	public static string CachedString402() => Cache[402] ?? DecodeString(402, 6365, 15);
	public static string CachedString403() => Cache[403] ?? DecodeString(403, 6380, 19);
	/// <summary>
	/// 6399 + 57 = 6456, where accessor 405 begins with a span of only 5. Adjacent lengths vary
	/// widely, so a start can only be checked by summing from its predecessor, never by assuming a
	/// fixed stride.
	/// </summary>
	public static string CachedString404() => Cache[404] ?? DecodeString(404, 6399, 57);
	public static string CachedString405() => Cache[405] ?? DecodeString(405, 6456, 5);
	public static string CachedString406() => Cache[406] ?? DecodeString(406, 6461, 6);
	public static string CachedString407() => Cache[407] ?? DecodeString(407, 6467, 9);
	public static string CachedString408() => Cache[408] ?? DecodeString(408, 6476, 10);
	public static string CachedString409() => Cache[409] ?? DecodeString(409, 6486, 10);
	public static string CachedString410() => Cache[410] ?? DecodeString(410, 6496, 22);
	public static string CachedString411() => Cache[411] ?? DecodeString(411, 6518, 9);
	public static string CachedString412() => Cache[412] ?? DecodeString(412, 6527, 6);
	public static string CachedString413() => Cache[413] ?? DecodeString(413, 6533, 49);
	public static string CachedString414() => Cache[414] ?? DecodeString(414, 6582, 52);
	public static string CachedString415() => Cache[415] ?? DecodeString(415, 6634, 19);
	public static string CachedString416() => Cache[416] ?? DecodeString(416, 6653, 12);
	/// <summary>
	/// A length of 1 is valid in this scheme. Accessor 417 covers only 6665, so 418 starts at 6666.
	/// Accessor 419 likewise covers only 6673, so 420 starts at 6674.
	/// </summary>
	public static string CachedString417() => Cache[417] ?? DecodeString(417, 6665, 1);
	public static string CachedString418() => Cache[418] ?? DecodeString(418, 6666, 7);
	public static string CachedString419() => Cache[419] ?? DecodeString(419, 6673, 1);
	public static string CachedString420() => Cache[420] ?? DecodeString(420, 6674, 12);
	public static string CachedString421() => Cache[421] ?? DecodeString(421, 6686, 26);
	public static string CachedString422() => Cache[422] ?? DecodeString(422, 6712, 34);
	public static string CachedString423() => Cache[423] ?? DecodeString(423, 6746, 27);
	/// <summary>
	/// Length 2 at 6773 ends at 6775, matching accessor 425's start.
	/// </summary>
	public static string CachedString424() => Cache[424] ?? DecodeString(424, 6773, 2);
	public static string CachedString425() => Cache[425] ?? DecodeString(425, 6775, 22);
	public static string CachedString426() => Cache[426] ?? DecodeString(426, 6797, 33);
	public static string CachedString427() => Cache[427] ?? DecodeString(427, 6830, 65);
	/// <summary>
	/// Three long spans in sequence: 6895 + 58 = 6953, then 6953 + 57 = 7010, where accessor 430
	/// begins.
	/// </summary>
	public static string CachedString428() => Cache[428] ?? DecodeString(428, 6895, 58);
	public static string CachedString429() => Cache[429] ?? DecodeString(429, 6953, 57);
	public static string CachedString430() => Cache[430] ?? DecodeString(430, 7010, 22);
	public static string CachedString431() => Cache[431] ?? DecodeString(431, 7032, 26);
	public static string CachedString432() => Cache[432] ?? DecodeString(432, 7058, 37);
	public static string CachedString433() => Cache[433] ?? DecodeString(433, 7095, 50);
	public static string CachedString434() => Cache[434] ?? DecodeString(434, 7145, 36);
	public static string CachedString435() => Cache[435] ?? DecodeString(435, 7181, 29);
	public static string CachedString436() => Cache[436] ?? DecodeString(436, 7210, 7);
	public static string CachedString437() => Cache[437] ?? DecodeString(437, 7217, 16);
	public static string CachedString438() => Cache[438] ?? DecodeString(438, 7233, 18);
	public static string CachedString439() => Cache[439] ?? DecodeString(439, 7251, 34);
	public static string CachedString440() => Cache[440] ?? DecodeString(440, 7285, 13);
	public static string CachedString441() => Cache[441] ?? DecodeString(441, 7298, 15);
	public static string CachedString442() => Cache[442] ?? DecodeString(442, 7313, 10);
	/// <summary>
	/// A run of short spans: 7323 +2 gives 7325, +4 gives 7329, +9 gives 7338, +2 gives 7340, +3
	/// gives 7343, +3 gives 7346. Each result is the next line's second argument, through accessor
	/// 449.
	/// </summary>
	public static string CachedString443() => Cache[443] ?? DecodeString(443, 7323, 2);
	public static string CachedString444() => Cache[444] ?? DecodeString(444, 7325, 4);
	public static string CachedString445() => Cache[445] ?? DecodeString(445, 7329, 9);
	public static string CachedString446() => Cache[446] ?? DecodeString(446, 7338, 2);
	public static string CachedString447() => Cache[447] ?? DecodeString(447, 7340, 3);
	public static string CachedString448() => Cache[448] ?? DecodeString(448, 7343, 3);
	public static string CachedString449() => Cache[449] ?? DecodeString(449, 7346, 10);
	public static string CachedString450() => Cache[450] ?? DecodeString(450, 7356, 4);
	public static string CachedString451() => Cache[451] ?? DecodeString(451, 7360, 5);
	public static string CachedString452() => Cache[452] ?? DecodeString(452, 7365, 9);
	public static string CachedString453() => Cache[453] ?? DecodeString(453, 7374, 13);
	public static string CachedString454() => Cache[454] ?? DecodeString(454, 7387, 10);
	public static string CachedString455() => Cache[455] ?? DecodeString(455, 7397, 17);
	public static string CachedString456() => Cache[456] ?? DecodeString(456, 7414, 13);
	public static string CachedString457() => Cache[457] ?? DecodeString(457, 7427, 8);
	public static string CachedString458() => Cache[458] ?? DecodeString(458, 7435, 9);
	public static string CachedString459() => Cache[459] ?? DecodeString(459, 7444, 14);
	public static string CachedString460() => Cache[460] ?? DecodeString(460, 7458, 14);
	/// <summary>
	/// Five consecutive length-1 spans sit at 7472, 7473, 7474, 7475 and 7476, one per accessor
	/// from 461 to 465. The next span, for 466, therefore starts at 7477.
	/// </summary>
	public static string CachedString461() => Cache[461] ?? DecodeString(461, 7472, 1);
	public static string CachedString462() => Cache[462] ?? DecodeString(462, 7473, 1);
	public static string CachedString463() => Cache[463] ?? DecodeString(463, 7474, 1);
	public static string CachedString464() => Cache[464] ?? DecodeString(464, 7475, 1);
	public static string CachedString465() => Cache[465] ?? DecodeString(465, 7476, 1);
	public static string CachedString466() => Cache[466] ?? DecodeString(466, 7477, 3);
	public static string CachedString467() => Cache[467] ?? DecodeString(467, 7480, 2);
	public static string CachedString468() => Cache[468] ?? DecodeString(468, 7482, 19);
	public static string CachedString469() => Cache[469] ?? DecodeString(469, 7501, 14);
	public static string CachedString470() => Cache[470] ?? DecodeString(470, 7515, 10);
	public static string CachedString471() => Cache[471] ?? DecodeString(471, 7525, 12);
	public static string CachedString472() => Cache[472] ?? DecodeString(472, 7537, 12);
	/// <summary>
	/// 7549 + 66 = 7615, matching accessor 474's start. Accessor 474 then runs 34 to 7649.
	/// </summary>
	public static string CachedString473() => Cache[473] ?? DecodeString(473, 7549, 66);
	public static string CachedString474() => Cache[474] ?? DecodeString(474, 7615, 34);
	public static string CachedString475() => Cache[475] ?? DecodeString(475, 7649, 13);
	public static string CachedString476() => Cache[476] ?? DecodeString(476, 7662, 3);
	public static string CachedString477() => Cache[477] ?? DecodeString(477, 7665, 4);
	public static string CachedString478() => Cache[478] ?? DecodeString(478, 7669, 48);
	public static string CachedString479() => Cache[479] ?? DecodeString(479, 7717, 19);
	public static string CachedString480() => Cache[480] ?? DecodeString(480, 7736, 17);
	public static string CachedString481() => Cache[481] ?? DecodeString(481, 7753, 38);
	public static string CachedString482() => Cache[482] ?? DecodeString(482, 7791, 8);
	public static string CachedString483() => Cache[483] ?? DecodeString(483, 7799, 10);
	public static string CachedString484() => Cache[484] ?? DecodeString(484, 7809, 15);
	public static string CachedString485() => Cache[485] ?? DecodeString(485, 7824, 42);
	public static string CachedString486() => Cache[486] ?? DecodeString(486, 7866, 12);
	public static string CachedString487() => Cache[487] ?? DecodeString(487, 7878, 2);
	public static string CachedString488() => Cache[488] ?? DecodeString(488, 7880, 17);
	public static string CachedString489() => Cache[489] ?? DecodeString(489, 7897, 37);
	public static string CachedString490() => Cache[490] ?? DecodeString(490, 7934, 45);
	/// <summary>
	/// Four long spans back to back: 7979 + 50 = 8029, 8029 + 47 = 8076, 8076 + 51 = 8127, 8127 +
	/// 58 = 8185. The last sum is where the short span of accessor 495 begins.
	/// </summary>
	public static string CachedString491() => Cache[491] ?? DecodeString(491, 7979, 50);
	public static string CachedString492() => Cache[492] ?? DecodeString(492, 8029, 47);
	public static string CachedString493() => Cache[493] ?? DecodeString(493, 8076, 51);
	public static string CachedString494() => Cache[494] ?? DecodeString(494, 8127, 58);
	public static string CachedString495() => Cache[495] ?? DecodeString(495, 8185, 5);
	public static string CachedString496() => Cache[496] ?? DecodeString(496, 8190, 12);
	public static string CachedString497() => Cache[497] ?? DecodeString(497, 8202, 8);
	public static string CachedString498() => Cache[498] ?? DecodeString(498, 8210, 11);
	public static string CachedString499() => Cache[499] ?? DecodeString(499, 8221, 20);
	public static string CachedString500() => Cache[500] ?? DecodeString(500, 8241, 9);
	public static string CachedString501() => Cache[501] ?? DecodeString(501, 8250, 11);
	public static string CachedString502() => Cache[502] ?? DecodeString(502, 8261, 13);
	public static string CachedString503() => Cache[503] ?? DecodeString(503, 8274, 11);
	public static string CachedString504() => Cache[504] ?? DecodeString(504, 8285, 8);
	public static string CachedString505() => Cache[505] ?? DecodeString(505, 8293, 11);
	public static string CachedString506() => Cache[506] ?? DecodeString(506, 8304, 8);
	public static string CachedString507() => Cache[507] ?? DecodeString(507, 8312, 11);
	public static string CachedString508() => Cache[508] ?? DecodeString(508, 8323, 11);
	public static string CachedString509() => Cache[509] ?? DecodeString(509, 8334, 8);
	public static string CachedString510() => Cache[510] ?? DecodeString(510, 8342, 8);
	public static string CachedString511() => Cache[511] ?? DecodeString(511, 8350, 12);
	public static string CachedString512() => Cache[512] ?? DecodeString(512, 8362, 18);
	public static string CachedString513() => Cache[513] ?? DecodeString(513, 8380, 7);
	public static string CachedString514() => Cache[514] ?? DecodeString(514, 8387, 7);
	/// <summary>
	/// Equal lengths still advance the start. Accessors 515 and 516 both have length 4, at 8394 and
	/// 8398, so accessor 517 begins at 8402.
	/// </summary>
	public static string CachedString515() => Cache[515] ?? DecodeString(515, 8394, 4);
	public static string CachedString516() => Cache[516] ?? DecodeString(516, 8398, 4);
	public static string CachedString517() => Cache[517] ?? DecodeString(517, 8402, 17);
	public static string CachedString518() => Cache[518] ?? DecodeString(518, 8419, 24);
	public static string CachedString519() => Cache[519] ?? DecodeString(519, 8443, 37);
	public static string CachedString520() => Cache[520] ?? DecodeString(520, 8480, 15);
	public static string CachedString521() => Cache[521] ?? DecodeString(521, 8495, 4);
	public static string CachedString522() => Cache[522] ?? DecodeString(522, 8499, 4);
	public static string CachedString523() => Cache[523] ?? DecodeString(523, 8503, 32);
	public static string CachedString524() => Cache[524] ?? DecodeString(524, 8535, 18);
	/// <summary>
	/// Accessor 525 spans 3 from 8553, and accessor 527 spans 2 from 8578. Their successors start
	/// at 8556 and 8580 respectively.
	/// </summary>
	public static string CachedString525() => Cache[525] ?? DecodeString(525, 8553, 3);
	public static string CachedString526() => Cache[526] ?? DecodeString(526, 8556, 22);
	public static string CachedString527() => Cache[527] ?? DecodeString(527, 8578, 2);
	public static string CachedString528() => Cache[528] ?? DecodeString(528, 8580, 9);
	public static string CachedString529() => Cache[529] ?? DecodeString(529, 8589, 11);
	public static string CachedString530() => Cache[530] ?? DecodeString(530, 8600, 4);
	public static string CachedString531() => Cache[531] ?? DecodeString(531, 8604, 15);
	public static string CachedString532() => Cache[532] ?? DecodeString(532, 8619, 19);
	public static string CachedString533() => Cache[533] ?? DecodeString(533, 8638, 19);
	public static string CachedString534() => Cache[534] ?? DecodeString(534, 8657, 20);
	public static string CachedString535() => Cache[535] ?? DecodeString(535, 8677, 17);
	public static string CachedString536() => Cache[536] ?? DecodeString(536, 8694, 4);
	public static string CachedString537() => Cache[537] ?? DecodeString(537, 8698, 17);
	public static string CachedString538() => Cache[538] ?? DecodeString(538, 8715, 8);
	public static string CachedString539() => Cache[539] ?? DecodeString(539, 8723, 8);
	public static string CachedString540() => Cache[540] ?? DecodeString(540, 8731, 11);
	public static string CachedString541() => Cache[541] ?? DecodeString(541, 8742, 7);
	public static string CachedString542() => Cache[542] ?? DecodeString(542, 8749, 12);
	/// <summary>
	/// Spans from accessor 543 to 549 grow from 28 to 39: 8761, 8789, 8821, 8853, 8886, 8924, 8962,
	/// then 9001 for accessor 550. The chain rule holds throughout.
	/// </summary>
	public static string CachedString543() => Cache[543] ?? DecodeString(543, 8761, 28);
	public static string CachedString544() => Cache[544] ?? DecodeString(544, 8789, 32);
	public static string CachedString545() => Cache[545] ?? DecodeString(545, 8821, 32);
	public static string CachedString546() => Cache[546] ?? DecodeString(546, 8853, 33);
	public static string CachedString547() => Cache[547] ?? DecodeString(547, 8886, 38);
	public static string CachedString548() => Cache[548] ?? DecodeString(548, 8924, 38);
	public static string CachedString549() => Cache[549] ?? DecodeString(549, 8962, 39);
	public static string CachedString550() => Cache[550] ?? DecodeString(550, 9001, 30);
	public static string CachedString551() => Cache[551] ?? DecodeString(551, 9031, 10);
	public static string CachedString552() => Cache[552] ?? DecodeString(552, 9041, 5);
	public static string CachedString553() => Cache[553] ?? DecodeString(553, 9046, 4);
	public static string CachedString554() => Cache[554] ?? DecodeString(554, 9050, 9);
	public static string CachedString555() => Cache[555] ?? DecodeString(555, 9059, 10);
	public static string CachedString556() => Cache[556] ?? DecodeString(556, 9069, 2);
	public static string CachedString557() => Cache[557] ?? DecodeString(557, 9071, 6);
	public static string CachedString558() => Cache[558] ?? DecodeString(558, 9077, 7);
	public static string CachedString559() => Cache[559] ?? DecodeString(559, 9084, 8);
	public static string CachedString560() => Cache[560] ?? DecodeString(560, 9092, 7);
	public static string CachedString561() => Cache[561] ?? DecodeString(561, 9099, 11);
	public static string CachedString562() => Cache[562] ?? DecodeString(562, 9110, 6);
	public static string CachedString563() => Cache[563] ?? DecodeString(563, 9116, 13);
	public static string CachedString564() => Cache[564] ?? DecodeString(564, 9129, 13);
	public static string CachedString565() => Cache[565] ?? DecodeString(565, 9142, 24);
	public static string CachedString566() => Cache[566] ?? DecodeString(566, 9166, 23);
	public static string CachedString567() => Cache[567] ?? DecodeString(567, 9189, 43);
	public static string CachedString568() => Cache[568] ?? DecodeString(568, 9232, 48);
	public static string CachedString569() => Cache[569] ?? DecodeString(569, 9280, 40);
	public static string CachedString570() => Cache[570] ?? DecodeString(570, 9320, 52);
	public static string CachedString571() => Cache[571] ?? DecodeString(571, 9372, 58);
	public static string CachedString572() => Cache[572] ?? DecodeString(572, 9430, 42);
	public static string CachedString573() => Cache[573] ?? DecodeString(573, 9472, 23);
	public static string CachedString574() => Cache[574] ?? DecodeString(574, 9495, 48);
	public static string CachedString575() => Cache[575] ?? DecodeString(575, 9543, 48);
	public static string CachedString576() => Cache[576] ?? DecodeString(576, 9591, 56);
	/// <summary>
	/// Three of the longest spans here: 9647 + 66 = 9713, 9713 + 75 = 9788, 9788 + 90 = 9878.
	/// Accessor 580 then starts at 9878 with length 11.
	/// </summary>
	public static string CachedString577() => Cache[577] ?? DecodeString(577, 9647, 66);
	public static string CachedString578() => Cache[578] ?? DecodeString(578, 9713, 75);
	public static string CachedString579() => Cache[579] ?? DecodeString(579, 9788, 90);
	public static string CachedString580() => Cache[580] ?? DecodeString(580, 9878, 11);
	public static string CachedString581() => Cache[581] ?? DecodeString(581, 9889, 51);
	public static string CachedString582() => Cache[582] ?? DecodeString(582, 9940, 41);
	public static string CachedString583() => Cache[583] ?? DecodeString(583, 9981, 70);
	/// <summary>
	/// This is the first start above 10000: 9981 + 70 = 10051. Starts are plain int literals, so
	/// crossing that value changes nothing in the pattern.
	/// </summary>
	public static string CachedString584() => Cache[584] ?? DecodeString(584, 10051, 20);
	public static string CachedString585() => Cache[585] ?? DecodeString(585, 10071, 63);
	public static string CachedString586() => Cache[586] ?? DecodeString(586, 10134, 9);
	public static string CachedString587() => Cache[587] ?? DecodeString(587, 10143, 21);
	public static string CachedString588() => Cache[588] ?? DecodeString(588, 10164, 47);
	/// <summary>
	/// Length 165 is the largest span in this list. Accessor 589 covers 10211 up to 10376, and
	/// accessor 590 starts there.
	/// </summary>
	public static string CachedString589() => Cache[589] ?? DecodeString(589, 10211, 165);
	public static string CachedString590() => Cache[590] ?? DecodeString(590, 10376, 14);
	public static string CachedString591() => Cache[591] ?? DecodeString(591, 10390, 12);
	public static string CachedString592() => Cache[592] ?? DecodeString(592, 10402, 8);
	public static string CachedString593() => Cache[593] ?? DecodeString(593, 10410, 23);
	public static string CachedString594() => Cache[594] ?? DecodeString(594, 10433, 22);
	public static string CachedString595() => Cache[595] ?? DecodeString(595, 10455, 22);
	public static string CachedString596() => Cache[596] ?? DecodeString(596, 10477, 13);
	public static string CachedString597() => Cache[597] ?? DecodeString(597, 10490, 2);
	public static string CachedString598() => Cache[598] ?? DecodeString(598, 10492, 12);
	public static string CachedString599() => Cache[599] ?? DecodeString(599, 10504, 10);
	public static string CachedString600() => Cache[600] ?? DecodeString(600, 10514, 17);
	public static string CachedString601() => Cache[601] ?? DecodeString(601, 10531, 15);
	public static string CachedString602() => Cache[602] ?? DecodeString(602, 10546, 12);
	public static string CachedString603() => Cache[603] ?? DecodeString(603, 10558, 6);
	public static string CachedString604() => Cache[604] ?? DecodeString(604, 10564, 9);
	public static string CachedString605() => Cache[605] ?? DecodeString(605, 10573, 16);
	public static string CachedString606() => Cache[606] ?? DecodeString(606, 10589, 10);
	/// <summary>
	/// Four length-10 spans sit at 10589, 10599, 10609 and 10619. Accessor 610 starts at 10629.
	/// </summary>
	public static string CachedString607() => Cache[607] ?? DecodeString(607, 10599, 10);
	public static string CachedString608() => Cache[608] ?? DecodeString(608, 10609, 10);
	public static string CachedString609() => Cache[609] ?? DecodeString(609, 10619, 10);
	/// <summary>
	/// Four length-6 spans follow directly: 10629, 10635, 10641, 10647. Accessor 614 begins at
	/// 10653.
	/// </summary>
	public static string CachedString610() => Cache[610] ?? DecodeString(610, 10629, 6);
	public static string CachedString611() => Cache[611] ?? DecodeString(611, 10635, 6);
	public static string CachedString612() => Cache[612] ?? DecodeString(612, 10641, 6);
	public static string CachedString613() => Cache[613] ?? DecodeString(613, 10647, 6);
	public static string CachedString614() => Cache[614] ?? DecodeString(614, 10653, 15);
	/// <summary>
	/// Four length-11 spans: 10668, 10679, 10690, 10701. Then accessor 619 starts at 10712 with
	/// length 28.
	/// </summary>
	public static string CachedString615() => Cache[615] ?? DecodeString(615, 10668, 11);
	public static string CachedString616() => Cache[616] ?? DecodeString(616, 10679, 11);
	public static string CachedString617() => Cache[617] ?? DecodeString(617, 10690, 11);
	public static string CachedString618() => Cache[618] ?? DecodeString(618, 10701, 11);
	public static string CachedString619() => Cache[619] ?? DecodeString(619, 10712, 28);
	public static string CachedString620() => Cache[620] ?? DecodeString(620, 10740, 9);
	public static string CachedString621() => Cache[621] ?? DecodeString(621, 10749, 16);
	public static string CachedString622() => Cache[622] ?? DecodeString(622, 10765, 23);
	public static string CachedString623() => Cache[623] ?? DecodeString(623, 10788, 14);
	public static string CachedString624() => Cache[624] ?? DecodeString(624, 10802, 27);
	/// <summary>
	/// Accessor 625 covers the single position 10829, so accessor 626 starts at 10830.
	/// </summary>
	public static string CachedString625() => Cache[625] ?? DecodeString(625, 10829, 1);
	public static string CachedString626() => Cache[626] ?? DecodeString(626, 10830, 33);
	public static string CachedString627() => Cache[627] ?? DecodeString(627, 10863, 15);
	public static string CachedString628() => Cache[628] ?? DecodeString(628, 10878, 13);
	public static string CachedString629() => Cache[629] ?? DecodeString(629, 10891, 10);
	public static string CachedString630() => Cache[630] ?? DecodeString(630, 10901, 16);
	public static string CachedString631() => Cache[631] ?? DecodeString(631, 10917, 2);
	/// <summary>
	/// Accessor 632 is a length-1 span at 10919, between accessor 631's span of 2 at 10917 and
	/// accessor 633 at 10920.
	/// </summary>
	public static string CachedString632() => Cache[632] ?? DecodeString(632, 10919, 1);
	public static string CachedString633() => Cache[633] ?? DecodeString(633, 10920, 4);
	public static string CachedString634() => Cache[634] ?? DecodeString(634, 10924, 14);
	public static string CachedString635() => Cache[635] ?? DecodeString(635, 10938, 9);
	public static string CachedString636() => Cache[636] ?? DecodeString(636, 10947, 13);
	public static string CachedString637() => Cache[637] ?? DecodeString(637, 10960, 13);
	public static string CachedString638() => Cache[638] ?? DecodeString(638, 10973, 11);
	public static string CachedString639() => Cache[639] ?? DecodeString(639, 10984, 15);
	public static string CachedString640() => Cache[640] ?? DecodeString(640, 10999, 15);
	public static string CachedString641() => Cache[641] ?? DecodeString(641, 11014, 22);
	public static string CachedString642() => Cache[642] ?? DecodeString(642, 11036, 15);
	public static string CachedString643() => Cache[643] ?? DecodeString(643, 11051, 24);
	public static string CachedString644() => Cache[644] ?? DecodeString(644, 11075, 2);
	public static string CachedString645() => Cache[645] ?? DecodeString(645, 11077, 17);
	public static string CachedString646() => Cache[646] ?? DecodeString(646, 11094, 29);
	/// <summary>
	/// Accessor 647 covers only 11123, so accessor 648 starts at 11124.
	/// </summary>
	public static string CachedString647() => Cache[647] ?? DecodeString(647, 11123, 1);
	public static string CachedString648() => Cache[648] ?? DecodeString(648, 11124, 18);
	public static string CachedString649() => Cache[649] ?? DecodeString(649, 11142, 7);
	public static string CachedString650() => Cache[650] ?? DecodeString(650, 11149, 14);
	public static string CachedString651() => Cache[651] ?? DecodeString(651, 11163, 8);
	public static string CachedString652() => Cache[652] ?? DecodeString(652, 11171, 5);
	public static string CachedString653() => Cache[653] ?? DecodeString(653, 11176, 25);
	public static string CachedString654() => Cache[654] ?? DecodeString(654, 11201, 5);
	public static string CachedString655() => Cache[655] ?? DecodeString(655, 11206, 26);
	public static string CachedString656() => Cache[656] ?? DecodeString(656, 11232, 34);
	public static string CachedString657() => Cache[657] ?? DecodeString(657, 11266, 16);
	public static string CachedString658() => Cache[658] ?? DecodeString(658, 11282, 11);
	public static string CachedString659() => Cache[659] ?? DecodeString(659, 11293, 6);
	public static string CachedString660() => Cache[660] ?? DecodeString(660, 11299, 14);
	public static string CachedString661() => Cache[661] ?? DecodeString(661, 11313, 20);
	public static string CachedString662() => Cache[662] ?? DecodeString(662, 11333, 22);
	public static string CachedString663() => Cache[663] ?? DecodeString(663, 11355, 5);
	public static string CachedString664() => Cache[664] ?? DecodeString(664, 11360, 8);
	public static string CachedString665() => Cache[665] ?? DecodeString(665, 11368, 4);
	public static string CachedString666() => Cache[666] ?? DecodeString(666, 11372, 5);
	public static string CachedString667() => Cache[667] ?? DecodeString(667, 11377, 3);
	public static string CachedString668() => Cache[668] ?? DecodeString(668, 11380, 9);
	public static string CachedString669() => Cache[669] ?? DecodeString(669, 11389, 4);
	public static string CachedString670() => Cache[670] ?? DecodeString(670, 11393, 6);
	public static string CachedString671() => Cache[671] ?? DecodeString(671, 11399, 12);
	public static string CachedString672() => Cache[672] ?? DecodeString(672, 11411, 15);
	public static string CachedString673() => Cache[673] ?? DecodeString(673, 11426, 13);
	public static string CachedString674() => Cache[674] ?? DecodeString(674, 11439, 21);
	public static string CachedString675() => Cache[675] ?? DecodeString(675, 11460, 17);
	public static string CachedString676() => Cache[676] ?? DecodeString(676, 11477, 16);
	public static string CachedString677() => Cache[677] ?? DecodeString(677, 11493, 20);
	public static string CachedString678() => Cache[678] ?? DecodeString(678, 11513, 24);
	public static string CachedString679() => Cache[679] ?? DecodeString(679, 11537, 22);
	public static string CachedString680() => Cache[680] ?? DecodeString(680, 11559, 25);
	public static string CachedString681() => Cache[681] ?? DecodeString(681, 11584, 17);
	public static string CachedString682() => Cache[682] ?? DecodeString(682, 11601, 21);
	public static string CachedString683() => Cache[683] ?? DecodeString(683, 11622, 19);
	public static string CachedString684() => Cache[684] ?? DecodeString(684, 11641, 20);
	public static string CachedString685() => Cache[685] ?? DecodeString(685, 11661, 19);
	public static string CachedString686() => Cache[686] ?? DecodeString(686, 11680, 25);
	public static string CachedString687() => Cache[687] ?? DecodeString(687, 11705, 27);
	public static string CachedString688() => Cache[688] ?? DecodeString(688, 11732, 11);
	public static string CachedString689() => Cache[689] ?? DecodeString(689, 11743, 10);
	public static string CachedString690() => Cache[690] ?? DecodeString(690, 11753, 16);
	public static string CachedString691() => Cache[691] ?? DecodeString(691, 11769, 19);
	public static string CachedString692() => Cache[692] ?? DecodeString(692, 11788, 12);
	/// <summary>
	/// Short spans cluster again from accessor 693 to 699: 11800, 11804, 11828, 11832, 11836, 11838
	/// and 11841. Accessor 694's length of 24 accounts for the jump from 11804 to 11828.
	/// </summary>
	public static string CachedString693() => Cache[693] ?? DecodeString(693, 11800, 4);
	public static string CachedString694() => Cache[694] ?? DecodeString(694, 11804, 24);
	public static string CachedString695() => Cache[695] ?? DecodeString(695, 11828, 4);
	public static string CachedString696() => Cache[696] ?? DecodeString(696, 11832, 4);
	public static string CachedString697() => Cache[697] ?? DecodeString(697, 11836, 2);
	public static string CachedString698() => Cache[698] ?? DecodeString(698, 11838, 3);
	public static string CachedString699() => Cache[699] ?? DecodeString(699, 11841, 4);
	/// <summary>
	/// 11845 + 53 = 11898 and 11898 + 50 = 11948. These two long spans are followed by a length-7
	/// span for accessor 702.
	/// </summary>
	public static string CachedString700() => Cache[700] ?? DecodeString(700, 11845, 53);
	public static string CachedString701() => Cache[701] ?? DecodeString(701, 11898, 50);
	public static string CachedString702() => Cache[702] ?? DecodeString(702, 11948, 7);
	public static string CachedString703() => Cache[703] ?? DecodeString(703, 11955, 32);
	public static string CachedString704() => Cache[704] ?? DecodeString(704, 11987, 11);
	public static string CachedString705() => Cache[705] ?? DecodeString(705, 11998, 15);
	public static string CachedString706() => Cache[706] ?? DecodeString(706, 12013, 14);
	public static string CachedString707() => Cache[707] ?? DecodeString(707, 12027, 18);
	public static string CachedString708() => Cache[708] ?? DecodeString(708, 12045, 22);
	public static string CachedString709() => Cache[709] ?? DecodeString(709, 12067, 26);
	public static string CachedString710() => Cache[710] ?? DecodeString(710, 12093, 27);
	public static string CachedString711() => Cache[711] ?? DecodeString(711, 12120, 16);
	/// <summary>
	/// Five equal spans of 22 from accessor 712 to 716 start at 12136, 12158, 12180, 12202 and
	/// 12224. Accessor 717 therefore begins at 12246.
	/// </summary>
	public static string CachedString712() => Cache[712] ?? DecodeString(712, 12136, 22);
	public static string CachedString713() => Cache[713] ?? DecodeString(713, 12158, 22);
	public static string CachedString714() => Cache[714] ?? DecodeString(714, 12180, 22);
	public static string CachedString715() => Cache[715] ?? DecodeString(715, 12202, 22);
	public static string CachedString716() => Cache[716] ?? DecodeString(716, 12224, 22);
	public static string CachedString717() => Cache[717] ?? DecodeString(717, 12246, 16);
	public static string CachedString718() => Cache[718] ?? DecodeString(718, 12262, 18);
	/// <summary>
	/// Last accessor in the list: Cache[719], with a span from 12280 of length 22 that ends at
	/// 12302. An accessor added after it would have to start at 12302 and use index 720 to keep
	/// both the contiguous-span rule and the index-to-suffix match.
	/// </summary>
	public static string CachedString719() => Cache[719] ?? DecodeString(719, 12280, 22);
}
