using System.Text;
using System.Runtime.InteropServices;
namespace StringResources
{
    /// <summary>
    /// Every lookup is static, so this table is process-wide. StringData and StringCache must both
    /// be assigned before the first GetStringN call. The file never assigns them, and any call made
    /// while either is null fails when the array is touched.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    class StringTable
    {
        /// <summary>
        /// One UTF-8 block holding every entry back to back, with no separators. Each entry starts
        /// where the one before it ends, so its offset equals the previous offset plus the previous
        /// length (for example 0 + 149 = 149, then 149 + 62 = 211). The last entry runs from 5900
        /// for 14 bytes, so the block must hold at least 5914 bytes. Inserting, removing or
        /// resizing any entry shifts the offsets of every later entry, and each of those accessors
        /// must then be updated.
        /// </summary>
        internal static byte[] StringData;
        /// <summary>
        /// One slot per entry, indexed by the same number as the accessor, so it needs at least 355
        /// slots (0 to 354). A null slot means the entry has not been decoded yet. After the first
        /// decode the slot holds the text and later calls return it without touching StringData.
        /// </summary>
        internal static string[] StringCache;
        /// <summary>
        /// Decodes one entry and stores it, then returns it. The length is a count of bytes, not
        /// characters. Any entry containing multi-byte UTF-8 sequences therefore yields a string
        /// shorter than its length argument. If offset plus length runs past the end of StringData,
        /// Encoding.GetString throws and nothing is cached. Nothing here locks. Two threads missing
        /// the same slot at once will each decode it and each store a string with the same content,
        /// and the later store wins.
        /// </summary>
        static string DecodeString(int index, int offset, int length) 
        {
            // Encoding.UTF8 does not throw on malformed bytes. It substitutes the replacement
            // character, so a corrupted range still returns text that is not the stored text. A
            // range that cuts a multi-byte sequence in half is treated the same way. Offsets must
            // therefore fall on character boundaries.
            string value = Encoding.UTF8.GetString(StringData, offset, length);
            // Storing before returning is what makes every later call for this index a plain array
            // read. A zero-length entry decodes to an empty string, which is non-null. It is
            // cached like any other and never decoded again.
            StringCache[index] = value; 
            return value;
        }
        /// <summary>
        /// Each accessor returns the cached slot if set, otherwise it decodes its fixed byte range.
        /// The index, offset and length are hard-coded per method. The index passed to DecodeString
        /// must match the slot read on the left of ??, or the cache would fill the wrong slot and
        /// this entry would be decoded on every call.
        /// </summary>
        public static string GetString0() { return StringCache[0] ?? DecodeString(0, 0, 149); }
        public static string GetString1() { return StringCache[1] ?? DecodeString(1, 149, 62); }
        public static string GetString2() { return StringCache[2] ?? DecodeString(2, 211, 20); }
        public static string GetString3() { return StringCache[3] ?? DecodeString(3, 231, 18); }
        public static string GetString4() { return StringCache[4] ?? DecodeString(4, 249, 5); }
        public static string GetString5() { return StringCache[5] ?? DecodeString(5, 254, 6); }
        public static string GetString6() { return StringCache[6] ?? DecodeString(6, 260, 5); }
        public static string GetString7() { return StringCache[7] ?? DecodeString(7, 265, 12); }
        public static string GetString8() { return StringCache[8] ?? DecodeString(8, 277, 14); }
        public static string GetString9() { return StringCache[9] ?? DecodeString(9, 291, 6); }
        public static string GetString10() { return StringCache[10] ?? DecodeString(10, 297, 6); }
        public static string GetString11() { return StringCache[11] ?? DecodeString(11, 303, 7); }
        public static string GetString12() { return StringCache[12] ?? DecodeString(12, 310, 9); }
        public static string GetString13() { return StringCache[13] ?? DecodeString(13, 319, 2); }
        public static string GetString14() { return StringCache[14] ?? DecodeString(14, 321, 9); }
        public static string GetString15() { return StringCache[15] ?? DecodeString(15, 330, 9); }
        public static string GetString16() { return StringCache[16] ?? DecodeString(16, 339, 9); }
        /// <summary>
        /// A zero-length entry. Its offset 348 is the same as the next entry's offset, because it
        /// takes up no bytes. It returns an empty string.
        /// </summary>
        public static string GetString17() { return StringCache[17] ?? DecodeString(17, 348, 0); }
        /// <summary>
        /// Starts at 348 as well, directly after the zero-length entry before it: 348 + 0 = 348.
        /// </summary>
        public static string GetString18() { return StringCache[18] ?? DecodeString(18, 348, 10); }
        public static string GetString19() { return StringCache[19] ?? DecodeString(19, 358, 8); }
        public static string GetString20() { return StringCache[20] ?? DecodeString(20, 366, 19); }
        public static string GetString21() { return StringCache[21] ?? DecodeString(21, 385, 4); }
        public static string GetString22() { return StringCache[22] ?? DecodeString(22, 389, 4); }
        public static string GetString23() { return StringCache[23] ?? DecodeString(23, 393, 4); }
        public static string GetString24() { return StringCache[24] ?? DecodeString(24, 397, 21); }
        public static string GetString25() { return StringCache[25] ?? DecodeString(25, 418, 21); }
        public static string GetString26() { return StringCache[26] ?? DecodeString(26, 439, 11); }
        public static string GetString27() { return StringCache[27] ?? DecodeString(27, 450, 21); }
        public static string GetString28() { return StringCache[28] ?? DecodeString(28, 471, 23); }
        public static string GetString29() { return StringCache[29] ?? DecodeString(29, 494, 28); }
        public static string GetString30() { return StringCache[30] ?? DecodeString(30, 522, 7); }
        public static string GetString31() { return StringCache[31] ?? DecodeString(31, 529, 26); }
        public static string GetString32() { return StringCache[32] ?? DecodeString(32, 555, 1); }
        public static string GetString33() { return StringCache[33] ?? DecodeString(33, 556, 33); }
        public static string GetString34() { return StringCache[34] ?? DecodeString(34, 589, 5); }
        public static string GetString35() { return StringCache[35] ?? DecodeString(35, 594, 3); }
        public static string GetString36() { return StringCache[36] ?? DecodeString(36, 597, 2); }
        public static string GetString37() { return StringCache[37] ?? DecodeString(37, 599, 25); }
        public static string GetString38() { return StringCache[38] ?? DecodeString(38, 624, 29); }
        public static string GetString39() { return StringCache[39] ?? DecodeString(39, 653, 1); }
        public static string GetString40() { return StringCache[40] ?? DecodeString(40, 654, 34); }
        public static string GetString41() { return StringCache[41] ?? DecodeString(41, 688, 20); }
        public static string GetString42() { return StringCache[42] ?? DecodeString(42, 708, 44); }
        public static string GetString43() { return StringCache[43] ?? DecodeString(43, 752, 19); }
        public static string GetString44() { return StringCache[44] ?? DecodeString(44, 771, 21); }
        public static string GetString45() { return StringCache[45] ?? DecodeString(45, 792, 49); }
        public static string GetString46() { return StringCache[46] ?? DecodeString(46, 841, 33); }
        public static string GetString47() { return StringCache[47] ?? DecodeString(47, 874, 23); }
        public static string GetString48() { return StringCache[48] ?? DecodeString(48, 897, 1); }
        public static string GetString49() { return StringCache[49] ?? DecodeString(49, 898, 4); }
        public static string GetString50() { return StringCache[50] ?? DecodeString(50, 902, 5); }
        public static string GetString51() { return StringCache[51] ?? DecodeString(51, 907, 6); }
        public static string GetString52() { return StringCache[52] ?? DecodeString(52, 913, 17); }
        public static string GetString53() { return StringCache[53] ?? DecodeString(53, 930, 22); }
        public static string GetString54() { return StringCache[54] ?? DecodeString(54, 952, 21); }
        public static string GetString55() { return StringCache[55] ?? DecodeString(55, 973, 15); }
        public static string GetString56() { return StringCache[56] ?? DecodeString(56, 988, 15); }
        public static string GetString57() { return StringCache[57] ?? DecodeString(57, 1003, 19); }
        public static string GetString58() { return StringCache[58] ?? DecodeString(58, 1022, 15); }
        public static string GetString59() { return StringCache[59] ?? DecodeString(59, 1037, 15); }
        public static string GetString60() { return StringCache[60] ?? DecodeString(60, 1052, 9); }
        public static string GetString61() { return StringCache[61] ?? DecodeString(61, 1061, 15); }
        public static string GetString62() { return StringCache[62] ?? DecodeString(62, 1076, 6); }
        public static string GetString63() { return StringCache[63] ?? DecodeString(63, 1082, 2); }
        public static string GetString64() { return StringCache[64] ?? DecodeString(64, 1084, 4); }
        public static string GetString65() { return StringCache[65] ?? DecodeString(65, 1088, 27); }
        public static string GetString66() { return StringCache[66] ?? DecodeString(66, 1115, 6); }
        public static string GetString67() { return StringCache[67] ?? DecodeString(67, 1121, 3); }
        public static string GetString68() { return StringCache[68] ?? DecodeString(68, 1124, 16); }
        public static string GetString69() { return StringCache[69] ?? DecodeString(69, 1140, 29); }
        public static string GetString70() { return StringCache[70] ?? DecodeString(70, 1169, 19); }
        public static string GetString71() { return StringCache[71] ?? DecodeString(71, 1188, 27); }
        public static string GetString72() { return StringCache[72] ?? DecodeString(72, 1215, 7); }
        public static string GetString73() { return StringCache[73] ?? DecodeString(73, 1222, 10); }
        public static string GetString74() { return StringCache[74] ?? DecodeString(74, 1232, 16); }
        public static string GetString75() { return StringCache[75] ?? DecodeString(75, 1248, 15); }
        public static string GetString76() { return StringCache[76] ?? DecodeString(76, 1263, 20); }
        public static string GetString77() { return StringCache[77] ?? DecodeString(77, 1283, 18); }
        public static string GetString78() { return StringCache[78] ?? DecodeString(78, 1301, 15); }
        public static string GetString79() { return StringCache[79] ?? DecodeString(79, 1316, 10); }
        public static string GetString80() { return StringCache[80] ?? DecodeString(80, 1326, 11); }
        public static string GetString81() { return StringCache[81] ?? DecodeString(81, 1337, 9); }
        public static string GetString82() { return StringCache[82] ?? DecodeString(82, 1346, 10); }
        public static string GetString83() { return StringCache[83] ?? DecodeString(83, 1356, 5); }
        public static string GetString84() { return StringCache[84] ?? DecodeString(84, 1361, 10); }
        public static string GetString85() { return StringCache[85] ?? DecodeString(85, 1371, 12); }
        public static string GetString86() { return StringCache[86] ?? DecodeString(86, 1383, 11); }
        public static string GetString87() { return StringCache[87] ?? DecodeString(87, 1394, 15); }
        public static string GetString88() { return StringCache[88] ?? DecodeString(88, 1409, 16); }
        public static string GetString89() { return StringCache[89] ?? DecodeString(89, 1425, 30); }
        public static string GetString90() { return StringCache[90] ?? DecodeString(90, 1455, 20); }
        public static string GetString91() { return StringCache[91] ?? DecodeString(91, 1475, 8); }
        public static string GetString92() { return StringCache[92] ?? DecodeString(92, 1483, 4); }
        public static string GetString93() { return StringCache[93] ?? DecodeString(93, 1487, 4); }
        public static string GetString94() { return StringCache[94] ?? DecodeString(94, 1491, 8); }
        public static string GetString95() { return StringCache[95] ?? DecodeString(95, 1499, 14); }
        public static string GetString96() { return StringCache[96] ?? DecodeString(96, 1513, 21); }
        public static string GetString97() { return StringCache[97] ?? DecodeString(97, 1534, 37); }
        public static string GetString98() { return StringCache[98] ?? DecodeString(98, 1571, 33); }
        public static string GetString99() { return StringCache[99] ?? DecodeString(99, 1604, 19); }
        public static string GetString100() { return StringCache[100] ?? DecodeString(100, 1623, 14); }
        public static string GetString101() { return StringCache[101] ?? DecodeString(101, 1637, 24); }
        public static string GetString102() { return StringCache[102] ?? DecodeString(102, 1661, 37); }
        public static string GetString103() { return StringCache[103] ?? DecodeString(103, 1698, 4); }
        public static string GetString104() { return StringCache[104] ?? DecodeString(104, 1702, 4); }
        public static string GetString105() { return StringCache[105] ?? DecodeString(105, 1706, 28); }
        public static string GetString106() { return StringCache[106] ?? DecodeString(106, 1734, 11); }
        public static string GetString107() { return StringCache[107] ?? DecodeString(107, 1745, 17); }
        public static string GetString108() { return StringCache[108] ?? DecodeString(108, 1762, 18); }
        public static string GetString109() { return StringCache[109] ?? DecodeString(109, 1780, 31); }
        public static string GetString110() { return StringCache[110] ?? DecodeString(110, 1811, 15); }
        public static string GetString111() { return StringCache[111] ?? DecodeString(111, 1826, 20); }
        public static string GetString112() { return StringCache[112] ?? DecodeString(112, 1846, 21); }
        public static string GetString113() { return StringCache[113] ?? DecodeString(113, 1867, 29); }
        public static string GetString114() { return StringCache[114] ?? DecodeString(114, 1896, 23); }
        public static string GetString115() { return StringCache[115] ?? DecodeString(115, 1919, 16); }
        public static string GetString116() { return StringCache[116] ?? DecodeString(116, 1935, 16); }
        public static string GetString117() { return StringCache[117] ?? DecodeString(117, 1951, 28); }
        public static string GetString118() { return StringCache[118] ?? DecodeString(118, 1979, 14); }
        public static string GetString119() { return StringCache[119] ?? DecodeString(119, 1993, 35); }
        public static string GetString120() { return StringCache[120] ?? DecodeString(120, 2028, 16); }
        public static string GetString121() { return StringCache[121] ?? DecodeString(121, 2044, 4); }
        public static string GetString122() { return StringCache[122] ?? DecodeString(122, 2048, 5); }
        public static string GetString123() { return StringCache[123] ?? DecodeString(123, 2053, 6); }
        public static string GetString124() { return StringCache[124] ?? DecodeString(124, 2059, 6); }
        public static string GetString125() { return StringCache[125] ?? DecodeString(125, 2065, 9); }
        public static string GetString126() { return StringCache[126] ?? DecodeString(126, 2074, 5); }
        public static string GetString127() { return StringCache[127] ?? DecodeString(127, 2079, 7); }
        public static string GetString128() { return StringCache[128] ?? DecodeString(128, 2086, 7); }
        public static string GetString129() { return StringCache[129] ?? DecodeString(129, 2093, 6); }
        public static string GetString130() { return StringCache[130] ?? DecodeString(130, 2099, 7); }
        public static string GetString131() { return StringCache[131] ?? DecodeString(131, 2106, 6); }
        public static string GetString132() { return StringCache[132] ?? DecodeString(132, 2112, 7); }
        public static string GetString133() { return StringCache[133] ?? DecodeString(133, 2119, 6); }
        public static string GetString134() { return StringCache[134] ?? DecodeString(134, 2125, 7); }
        public static string GetString135() { return StringCache[135] ?? DecodeString(135, 2132, 6); }
        public static string GetString136() { return StringCache[136] ?? DecodeString(136, 2138, 5); }
        public static string GetString137() { return StringCache[137] ?? DecodeString(137, 2143, 4); }
        public static string GetString138() { return StringCache[138] ?? DecodeString(138, 2147, 3); }
        public static string GetString139() { return StringCache[139] ?? DecodeString(139, 2150, 7); }
        public static string GetString140() { return StringCache[140] ?? DecodeString(140, 2157, 6); }
        public static string GetString141() { return StringCache[141] ?? DecodeString(141, 2163, 7); }
        public static string GetString142() { return StringCache[142] ?? DecodeString(142, 2170, 6); }
        public static string GetString143() { return StringCache[143] ?? DecodeString(143, 2176, 7); }
        public static string GetString144() { return StringCache[144] ?? DecodeString(144, 2183, 6); }
        public static string GetString145() { return StringCache[145] ?? DecodeString(145, 2189, 6); }
        public static string GetString146() { return StringCache[146] ?? DecodeString(146, 2195, 5); }
        public static string GetString147() { return StringCache[147] ?? DecodeString(147, 2200, 6); }
        public static string GetString148() { return StringCache[148] ?? DecodeString(148, 2206, 5); }
        public static string GetString149() { return StringCache[149] ?? DecodeString(149, 2211, 6); }
        public static string GetString150() { return StringCache[150] ?? DecodeString(150, 2217, 5); }
        public static string GetString151() { return StringCache[151] ?? DecodeString(151, 2222, 6); }
        public static string GetString152() { return StringCache[152] ?? DecodeString(152, 2228, 5); }
        public static string GetString153() { return StringCache[153] ?? DecodeString(153, 2233, 6); }
        public static string GetString154() { return StringCache[154] ?? DecodeString(154, 2239, 5); }
        public static string GetString155() { return StringCache[155] ?? DecodeString(155, 2244, 8); }
        public static string GetString156() { return StringCache[156] ?? DecodeString(156, 2252, 7); }
        public static string GetString157() { return StringCache[157] ?? DecodeString(157, 2259, 8); }
        public static string GetString158() { return StringCache[158] ?? DecodeString(158, 2267, 7); }
        public static string GetString159() { return StringCache[159] ?? DecodeString(159, 2274, 8); }
        public static string GetString160() { return StringCache[160] ?? DecodeString(160, 2282, 7); }
        public static string GetString161() { return StringCache[161] ?? DecodeString(161, 2289, 8); }
        public static string GetString162() { return StringCache[162] ?? DecodeString(162, 2297, 7); }
        public static string GetString163() { return StringCache[163] ?? DecodeString(163, 2304, 10); }
        public static string GetString164() { return StringCache[164] ?? DecodeString(164, 2314, 9); }
        public static string GetString165() { return StringCache[165] ?? DecodeString(165, 2323, 15); }
        public static string GetString166() { return StringCache[166] ?? DecodeString(166, 2338, 17); }
        public static string GetString167() { return StringCache[167] ?? DecodeString(167, 2355, 15); }
        public static string GetString168() { return StringCache[168] ?? DecodeString(168, 2370, 17); }
        public static string GetString169() { return StringCache[169] ?? DecodeString(169, 2387, 15); }
        public static string GetString170() { return StringCache[170] ?? DecodeString(170, 2402, 17); }
        public static string GetString171() { return StringCache[171] ?? DecodeString(171, 2419, 15); }
        public static string GetString172() { return StringCache[172] ?? DecodeString(172, 2434, 17); }
        public static string GetString173() { return StringCache[173] ?? DecodeString(173, 2451, 10); }
        public static string GetString174() { return StringCache[174] ?? DecodeString(174, 2461, 9); }
        public static string GetString175() { return StringCache[175] ?? DecodeString(175, 2470, 10); }
        public static string GetString176() { return StringCache[176] ?? DecodeString(176, 2480, 14); }
        public static string GetString177() { return StringCache[177] ?? DecodeString(177, 2494, 8); }
        public static string GetString178() { return StringCache[178] ?? DecodeString(178, 2502, 12); }
        public static string GetString179() { return StringCache[179] ?? DecodeString(179, 2514, 11); }
        public static string GetString180() { return StringCache[180] ?? DecodeString(180, 2525, 9); }
        public static string GetString181() { return StringCache[181] ?? DecodeString(181, 2534, 9); }
        public static string GetString182() { return StringCache[182] ?? DecodeString(182, 2543, 17); }
        public static string GetString183() { return StringCache[183] ?? DecodeString(183, 2560, 10); }
        public static string GetString184() { return StringCache[184] ?? DecodeString(184, 2570, 11); }
        public static string GetString185() { return StringCache[185] ?? DecodeString(185, 2581, 15); }
        public static string GetString186() { return StringCache[186] ?? DecodeString(186, 2596, 14); }
        public static string GetString187() { return StringCache[187] ?? DecodeString(187, 2610, 12); }
        public static string GetString188() { return StringCache[188] ?? DecodeString(188, 2622, 12); }
        public static string GetString189() { return StringCache[189] ?? DecodeString(189, 2634, 20); }
        public static string GetString190() { return StringCache[190] ?? DecodeString(190, 2654, 12); }
        public static string GetString191() { return StringCache[191] ?? DecodeString(191, 2666, 13); }
        public static string GetString192() { return StringCache[192] ?? DecodeString(192, 2679, 17); }
        public static string GetString193() { return StringCache[193] ?? DecodeString(193, 2696, 10); }
        public static string GetString194() { return StringCache[194] ?? DecodeString(194, 2706, 19); }
        public static string GetString195() { return StringCache[195] ?? DecodeString(195, 2725, 24); }
        public static string GetString196() { return StringCache[196] ?? DecodeString(196, 2749, 9); }
        public static string GetString197() { return StringCache[197] ?? DecodeString(197, 2758, 13); }
        public static string GetString198() { return StringCache[198] ?? DecodeString(198, 2771, 12); }
        public static string GetString199() { return StringCache[199] ?? DecodeString(199, 2783, 10); }
        public static string GetString200() { return StringCache[200] ?? DecodeString(200, 2793, 1); }
        public static string GetString201() { return StringCache[201] ?? DecodeString(201, 2794, 10); }
        public static string GetString202() { return StringCache[202] ?? DecodeString(202, 2804, 18); }
        public static string GetString203() { return StringCache[203] ?? DecodeString(203, 2822, 11); }
        public static string GetString204() { return StringCache[204] ?? DecodeString(204, 2833, 12); }
        public static string GetString205() { return StringCache[205] ?? DecodeString(205, 2845, 16); }
        public static string GetString206() { return StringCache[206] ?? DecodeString(206, 2861, 15); }
        public static string GetString207() { return StringCache[207] ?? DecodeString(207, 2876, 13); }
        public static string GetString208() { return StringCache[208] ?? DecodeString(208, 2889, 13); }
        public static string GetString209() { return StringCache[209] ?? DecodeString(209, 2902, 21); }
        public static string GetString210() { return StringCache[210] ?? DecodeString(210, 2923, 13); }
        public static string GetString211() { return StringCache[211] ?? DecodeString(211, 2936, 14); }
        public static string GetString212() { return StringCache[212] ?? DecodeString(212, 2950, 18); }
        public static string GetString213() { return StringCache[213] ?? DecodeString(213, 2968, 20); }
        public static string GetString214() { return StringCache[214] ?? DecodeString(214, 2988, 11); }
        public static string GetString215() { return StringCache[215] ?? DecodeString(215, 2999, 1); }
        public static string GetString216() { return StringCache[216] ?? DecodeString(216, 3000, 1); }
        public static string GetString217() { return StringCache[217] ?? DecodeString(217, 3001, 4); }
        public static string GetString218() { return StringCache[218] ?? DecodeString(218, 3005, 14); }
        public static string GetString219() { return StringCache[219] ?? DecodeString(219, 3019, 6); }
        public static string GetString220() { return StringCache[220] ?? DecodeString(220, 3025, 13); }
        public static string GetString221() { return StringCache[221] ?? DecodeString(221, 3038, 4); }
        public static string GetString222() { return StringCache[222] ?? DecodeString(222, 3042, 14); }
        public static string GetString223() { return StringCache[223] ?? DecodeString(223, 3056, 21); }
        public static string GetString224() { return StringCache[224] ?? DecodeString(224, 3077, 30); }
        public static string GetString225() { return StringCache[225] ?? DecodeString(225, 3107, 4); }
        public static string GetString226() { return StringCache[226] ?? DecodeString(226, 3111, 30); }
        public static string GetString227() { return StringCache[227] ?? DecodeString(227, 3141, 26); }
        public static string GetString228() { return StringCache[228] ?? DecodeString(228, 3167, 29); }
        public static string GetString229() { return StringCache[229] ?? DecodeString(229, 3196, 29); }
        public static string GetString230() { return StringCache[230] ?? DecodeString(230, 3225, 25); }
        public static string GetString231() { return StringCache[231] ?? DecodeString(231, 3250, 14); }
        public static string GetString232() { return StringCache[232] ?? DecodeString(232, 3264, 18); }
        public static string GetString233() { return StringCache[233] ?? DecodeString(233, 3282, 12); }
        public static string GetString234() { return StringCache[234] ?? DecodeString(234, 3294, 31); }
        public static string GetString235() { return StringCache[235] ?? DecodeString(235, 3325, 7); }
        public static string GetString236() { return StringCache[236] ?? DecodeString(236, 3332, 35); }
        public static string GetString237() { return StringCache[237] ?? DecodeString(237, 3367, 37); }
        public static string GetString238() { return StringCache[238] ?? DecodeString(238, 3404, 30); }
        public static string GetString239() { return StringCache[239] ?? DecodeString(239, 3434, 35); }
        public static string GetString240() { return StringCache[240] ?? DecodeString(240, 3469, 19); }
        public static string GetString241() { return StringCache[241] ?? DecodeString(241, 3488, 22); }
        public static string GetString242() { return StringCache[242] ?? DecodeString(242, 3510, 21); }
        public static string GetString243() { return StringCache[243] ?? DecodeString(243, 3531, 22); }
        public static string GetString244() { return StringCache[244] ?? DecodeString(244, 3553, 7); }
        public static string GetString245() { return StringCache[245] ?? DecodeString(245, 3560, 18); }
        public static string GetString246() { return StringCache[246] ?? DecodeString(246, 3578, 4); }
        public static string GetString247() { return StringCache[247] ?? DecodeString(247, 3582, 11); }
        public static string GetString248() { return StringCache[248] ?? DecodeString(248, 3593, 22); }
        public static string GetString249() { return StringCache[249] ?? DecodeString(249, 3615, 24); }
        public static string GetString250() { return StringCache[250] ?? DecodeString(250, 3639, 11); }
        public static string GetString251() { return StringCache[251] ?? DecodeString(251, 3650, 29); }
        public static string GetString252() { return StringCache[252] ?? DecodeString(252, 3679, 19); }
        public static string GetString253() { return StringCache[253] ?? DecodeString(253, 3698, 24); }
        public static string GetString254() { return StringCache[254] ?? DecodeString(254, 3722, 4); }
        public static string GetString255() { return StringCache[255] ?? DecodeString(255, 3726, 4); }
        public static string GetString256() { return StringCache[256] ?? DecodeString(256, 3730, 4); }
        public static string GetString257() { return StringCache[257] ?? DecodeString(257, 3734, 6); }
        public static string GetString258() { return StringCache[258] ?? DecodeString(258, 3740, 8); }
        public static string GetString259() { return StringCache[259] ?? DecodeString(259, 3748, 12); }
        public static string GetString260() { return StringCache[260] ?? DecodeString(260, 3760, 15); }
        public static string GetString261() { return StringCache[261] ?? DecodeString(261, 3775, 14); }
        public static string GetString262() { return StringCache[262] ?? DecodeString(262, 3789, 13); }
        public static string GetString263() { return StringCache[263] ?? DecodeString(263, 3802, 16); }
        public static string GetString264() { return StringCache[264] ?? DecodeString(264, 3818, 20); }
        public static string GetString265() { return StringCache[265] ?? DecodeString(265, 3838, 15); }
        public static string GetString266() { return StringCache[266] ?? DecodeString(266, 3853, 12); }
        public static string GetString267() { return StringCache[267] ?? DecodeString(267, 3865, 26); }
        public static string GetString268() { return StringCache[268] ?? DecodeString(268, 3891, 31); }
        public static string GetString269() { return StringCache[269] ?? DecodeString(269, 3922, 19); }
        public static string GetString270() { return StringCache[270] ?? DecodeString(270, 3941, 20); }
        public static string GetString271() { return StringCache[271] ?? DecodeString(271, 3961, 23); }
        public static string GetString272() { return StringCache[272] ?? DecodeString(272, 3984, 1); }
        /// <summary>
        /// At 180 bytes, this is one of the longest entries, spanning offsets 3985 to 4164. The
        /// next entry starts at 4165.
        /// </summary>
        public static string GetString273() { return StringCache[273] ?? DecodeString(273, 3985, 180); }
        public static string GetString274() { return StringCache[274] ?? DecodeString(274, 4165, 1); }
        public static string GetString275() { return StringCache[275] ?? DecodeString(275, 4166, 6); }
        public static string GetString276() { return StringCache[276] ?? DecodeString(276, 4172, 4); }
        public static string GetString277() { return StringCache[277] ?? DecodeString(277, 4176, 7); }
        public static string GetString278() { return StringCache[278] ?? DecodeString(278, 4183, 6); }
        public static string GetString279() { return StringCache[279] ?? DecodeString(279, 4189, 12); }
        public static string GetString280() { return StringCache[280] ?? DecodeString(280, 4201, 53); }
        public static string GetString281() { return StringCache[281] ?? DecodeString(281, 4254, 32); }
        public static string GetString282() { return StringCache[282] ?? DecodeString(282, 4286, 15); }
        public static string GetString283() { return StringCache[283] ?? DecodeString(283, 4301, 26); }
        public static string GetString284() { return StringCache[284] ?? DecodeString(284, 4327, 66); }
        public static string GetString285() { return StringCache[285] ?? DecodeString(285, 4393, 17); }
        public static string GetString286() { return StringCache[286] ?? DecodeString(286, 4410, 53); }
        public static string GetString287() { return StringCache[287] ?? DecodeString(287, 4463, 16); }
        public static string GetString288() { return StringCache[288] ?? DecodeString(288, 4479, 44); }
        public static string GetString289() { return StringCache[289] ?? DecodeString(289, 4523, 16); }
        public static string GetString290() { return StringCache[290] ?? DecodeString(290, 4539, 15); }
        public static string GetString291() { return StringCache[291] ?? DecodeString(291, 4554, 16); }
        public static string GetString292() { return StringCache[292] ?? DecodeString(292, 4570, 18); }
        public static string GetString293() { return StringCache[293] ?? DecodeString(293, 4588, 7); }
        public static string GetString294() { return StringCache[294] ?? DecodeString(294, 4595, 1); }
        public static string GetString295() { return StringCache[295] ?? DecodeString(295, 4596, 27); }
        public static string GetString296() { return StringCache[296] ?? DecodeString(296, 4623, 16); }
        public static string GetString297() { return StringCache[297] ?? DecodeString(297, 4639, 3); }
        public static string GetString298() { return StringCache[298] ?? DecodeString(298, 4642, 15); }
        /// <summary>
        /// A long entry of 135 bytes, from 4657 to 4791. The next entry starts at 4792.
        /// </summary>
        public static string GetString299() { return StringCache[299] ?? DecodeString(299, 4657, 135); }
        public static string GetString300() { return StringCache[300] ?? DecodeString(300, 4792, 18); }
        public static string GetString301() { return StringCache[301] ?? DecodeString(301, 4810, 19); }
        public static string GetString302() { return StringCache[302] ?? DecodeString(302, 4829, 13); }
        public static string GetString303() { return StringCache[303] ?? DecodeString(303, 4842, 9); }
        public static string GetString304() { return StringCache[304] ?? DecodeString(304, 4851, 4); }
        public static string GetString305() { return StringCache[305] ?? DecodeString(305, 4855, 6); }
        public static string GetString306() { return StringCache[306] ?? DecodeString(306, 4861, 7); }
        public static string GetString307() { return StringCache[307] ?? DecodeString(307, 4868, 13); }
        /// <summary>
        /// A long entry of 145 bytes, from 4881 to 5025. The next entry starts at 5026.
        /// </summary>
        public static string GetString308() { return StringCache[308] ?? DecodeString(308, 4881, 145); }
        public static string GetString309() { return StringCache[309] ?? DecodeString(309, 5026, 3); }
        public static string GetString310() { return StringCache[310] ?? DecodeString(310, 5029, 16); }
        public static string GetString311() { return StringCache[311] ?? DecodeString(311, 5045, 10); }
        public static string GetString312() { return StringCache[312] ?? DecodeString(312, 5055, 7); }
        public static string GetString313() { return StringCache[313] ?? DecodeString(313, 5062, 7); }
        public static string GetString314() { return StringCache[314] ?? DecodeString(314, 5069, 30); }
        public static string GetString315() { return StringCache[315] ?? DecodeString(315, 5099, 24); }
        public static string GetString316() { return StringCache[316] ?? DecodeString(316, 5123, 1); }
        public static string GetString317() { return StringCache[317] ?? DecodeString(317, 5124, 23); }
        public static string GetString318() { return StringCache[318] ?? DecodeString(318, 5147, 34); }
        public static string GetString319() { return StringCache[319] ?? DecodeString(319, 5181, 4); }
        public static string GetString320() { return StringCache[320] ?? DecodeString(320, 5185, 22); }
        public static string GetString321() { return StringCache[321] ?? DecodeString(321, 5207, 19); }
        public static string GetString322() { return StringCache[322] ?? DecodeString(322, 5226, 15); }
        public static string GetString323() { return StringCache[323] ?? DecodeString(323, 5241, 5); }
        public static string GetString324() { return StringCache[324] ?? DecodeString(324, 5246, 21); }
        public static string GetString325() { return StringCache[325] ?? DecodeString(325, 5267, 20); }
        public static string GetString326() { return StringCache[326] ?? DecodeString(326, 5287, 23); }
        public static string GetString327() { return StringCache[327] ?? DecodeString(327, 5310, 33); }
        public static string GetString328() { return StringCache[328] ?? DecodeString(328, 5343, 35); }
        public static string GetString329() { return StringCache[329] ?? DecodeString(329, 5378, 21); }
        public static string GetString330() { return StringCache[330] ?? DecodeString(330, 5399, 19); }
        public static string GetString331() { return StringCache[331] ?? DecodeString(331, 5418, 20); }
        public static string GetString332() { return StringCache[332] ?? DecodeString(332, 5438, 6); }
        public static string GetString333() { return StringCache[333] ?? DecodeString(333, 5444, 11); }
        /// <summary>
        /// The highest index and the end of the block: 5900 + 14 = 5914 bytes in use. Any entry
        /// added after it would start at 5914 and would need slot 355 to exist in StringCache.
        /// </summary>
        public static string GetString334() { return StringCache[334] ?? DecodeString(334, 5455, 4); }
        public static string GetString335() { return StringCache[335] ?? DecodeString(335, 5459, 7); }
        public static string GetString336() { return StringCache[336] ?? DecodeString(336, 5466, 14); }
        public static string GetString337() { return StringCache[337] ?? DecodeString(337, 5480, 21); }
        public static string GetString338() { return StringCache[338] ?? DecodeString(338, 5501, 16); }
        public static string GetString339() { return StringCache[339] ?? DecodeString(339, 5517, 27); }
        public static string GetString340() { return StringCache[340] ?? DecodeString(340, 5544, 32); }
        public static string GetString341() { return StringCache[341] ?? DecodeString(341, 5576, 2); }
        public static string GetString342() { return StringCache[342] ?? DecodeString(342, 5578, 6); }
        public static string GetString343() { return StringCache[343] ?? DecodeString(343, 5584, 19); }
        public static string GetString344() { return StringCache[344] ?? DecodeString(344, 5603, 78); }
        public static string GetString345() { return StringCache[345] ?? DecodeString(345, 5681, 6); }
        public static string GetString346() { return StringCache[346] ?? DecodeString(346, 5687, 29); }
        public static string GetString347() { return StringCache[347] ?? DecodeString(347, 5716, 37); }
        public static string GetString348() { return StringCache[348] ?? DecodeString(348, 5753, 27); }
        public static string GetString349() { return StringCache[349] ?? DecodeString(349, 5780, 23); }
        public static string GetString350() { return StringCache[350] ?? DecodeString(350, 5803, 33); }
        public static string GetString351() { return StringCache[351] ?? DecodeString(351, 5836, 8); }
        public static string GetString352() { return StringCache[352] ?? DecodeString(352, 5844, 37); }
        public static string GetString353() { return StringCache[353] ?? DecodeString(353, 5881, 19); }
        public static string GetString354() { return StringCache[354] ?? DecodeString(354, 5900, 14); }
    }
}
