/*
 * Moves register and board data between text files, the device and the shared tables in
 * md_Declarations. Load_Reg_Map has to run first: it fills Reg with each register's name, access
 * kind, byte width and flag, and every other method here filters on those columns before it
 * touches a register. Get_Data and Set_Data carry values between Reg_Value and the device through
 * md_Aardvark_RALDAREN.I2C. The loaders stage file values in Reg_Value_Temp and Board_Temp before
 * writing them out. Save_Settings writes the text layout that the loaders and File_CRC parse,
 * Device_CRC and File_CRC reduce device and file to matching bit counts, and the EEPROM and hex
 * methods pack Board and Board_trim into three-entry slots.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;

namespace Power_EvalXpress
{
    /// <summary>
    /// Every method except Load_Reg_Map is static, and the class keeps no fields of its own; all
    /// state lives in md_Declarations, indexed by register row or board item and by device id.
    /// </summary>
    public class md_Load_Save
    {

        /// <summary>
        /// Fills Reg from the .rin register list, then Board_Name from the .bin list, then calls
        /// Load_Freq, so one call readies all three tables. Each file is opened from
        /// Restricted\Registers under the application base directory, and the StreamReader
        /// constructor throws if a file is absent.
        /// </summary>
        public void Load_Reg_Map()
        {
            string k;
            int i, s;
            string str, fileName;
            string[] pArray = new string[2];

            fileName = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Restricted", "Registers", "ADP1055RegList.rin");
            System.IO.StreamReader MyReader = new System.IO.StreamReader(fileName);

            i = 0;

            k = MyReader.ReadLine();


            while (k != null)
            {
                // InStr is 1-based and returns 0 when there is no comma, so Left(k, s - 1) takes
                // the text before the first comma, the address field; a line with no comma gives a
                // length of -1, which Left rejects with an exception.
                s = Microsoft.VisualBasic.Strings.InStr(k, ",", Microsoft.VisualBasic.CompareMethod.Binary);
                str = Microsoft.VisualBasic.Strings.Left(k, s - 1);
                // The address field is split on a lowercase "x" and the part after the first one
                // is read as hex; a field with no "x" gives a one-element array, and pArray[1]
                // then throws.
                pArray = Microsoft.VisualBasic.Strings.Split(str, "x", -1, Microsoft.VisualBasic.CompareMethod.Binary);

                // Val reads "&H...&" as a hexadecimal Long literal, so "1B" becomes 27; the number
                // Ext_Add_Conv returns for that address in mode "4G" is the Reg row filled below.
                i = (int)Math.Round(Conversion.Val("&H" + pArray[1] + "&"));
                i = (int)Math.Round(Conversion.Val(md_Conversion.Ext_Add_Conv(i, "4G")));

                // The whole line is now split on commas: field 1 is the name, field 2 the access
                // code, field 3 the byte width and field 5 the flag. Field 4 is not read, and a
                // line with fewer than six fields throws at pArray[5].
                pArray = Microsoft.VisualBasic.Strings.Split(k, ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);

                md_Declarations.Reg[i, 0] = pArray[1];
                // An empty access field means read-only, and "W" is widened to "RW"; anything
                // else, such as "WO" or "B", is kept as written and later decides whether the
                // register is saved, loaded or written.
                if (string.IsNullOrEmpty(pArray[2]))
                {
                    md_Declarations.Reg[i, 1] = "RO";
                }
                else
                {
                    if (pArray[2] == "W")
                    {
                        md_Declarations.Reg[i, 1] = "RW";
                    }
                    else
                    {
                        md_Declarations.Reg[i, 1] = pArray[2];
                    }
                }
                // IIf returns object, so the width cell holds either the integer 1 or the field's
                // text; the later comparisons with 2 and the 8 × width arithmetic go through VB
                // object operators, which convert that text to a number.
                md_Declarations.Reg[i, 2] = Interaction.IIf(string.IsNullOrEmpty(pArray[3]), 1, pArray[3]);
                // Only the exact text "1" sets the flag. The RW/WO filters throughout this class
                // require Reg[i, 3] to be 0, so a flagged register is left out of those passes.
                md_Declarations.Reg[i, 3] = (int)Interaction.IIf((pArray[5] == "1"), 1, 0);
                k = MyReader.ReadLine();

            }

            // A second reader takes the board list; its names and units are what Save_Settings
            // prints beside each board value.
            fileName = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Restricted", "Registers", "ADP1055RegList.bin");
            System.IO.StreamReader MyReader1 = new System.IO.StreamReader(fileName);

            i = 0;

            k = MyReader1.ReadLine();


            // Exactly 38 lines are read, filling Board_Name rows 0 to 37. Each line holds a name
            // and a unit, separated by a comma.
            while (i != 38)
            {
                // The loop is bounded only by its count and not by the end of the input, so the
                // list needs at least 38 lines; fields after the second are ignored.
                pArray = Microsoft.VisualBasic.Strings.Split(k, ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);

                md_Declarations.Board_Name[i, 0] = pArray[0];
                md_Declarations.Board_Name[i, 1] = pArray[1];
                i++;
                k = MyReader1.ReadLine();


            }
            Load_Freq();
        }

        /// <summary>
        /// Reads freq.csv to its end and puts the first four comma fields of line n into column n
        /// of Freq_Switch, rows 0 to 3. Conversions.ToSingle applies VB conversion rules, so a
        /// non-numeric field throws, and so does a line with fewer than four fields. Nothing here
        /// limits the line count, so the file may not have more lines than Freq_Switch has columns.
        /// </summary>
        public static void Load_Freq()
        {
            string k;
            int i;
            string fileName;
            string[] pArray = new string[2];


            fileName = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Restricted", "Registers", "freq.csv");
            System.IO.StreamReader MyReader = new System.IO.StreamReader(fileName);

            i = 0;
            k = MyReader.ReadLine();
            while (k != null)
            {
                pArray = Microsoft.VisualBasic.Strings.Split(k, ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);
                md_Declarations.Freq_Switch[0, i] = Conversions.ToSingle(pArray[0]);
                md_Declarations.Freq_Switch[1, i] = Conversions.ToSingle(pArray[1]);
                md_Declarations.Freq_Switch[2, i] = Conversions.ToSingle(pArray[2]);
                md_Declarations.Freq_Switch[3, i] = Conversions.ToSingle(pArray[3]);
                i++;
                k = MyReader.ReadLine();
            }

        }

        /// <summary>
        /// Copies the device's current values into Reg_Value_Temp for id. Every RW or WO row with
        /// flag 0 from 0 to 511 is read by Get_Data, which also refreshes Reg_Value. The value is
        /// then formatted as hex, padded to four digits for width 2 and two otherwise, and parsed
        /// straight back, so Reg_Value_Temp ends up equal to the number read because padding adds
        /// only leading zeros.
        /// </summary>
        public static void store_current_register(int id)
        {
            string str;
            str = "";
            for (int i = 0, loopTo = 511; i <= loopTo; i++)
            {
                if (Conversions.ToBoolean(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                {
                    Get_Data(i, id);
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 2], 2, false)))
                    {
                        str = Conversion.Hex(md_Declarations.Reg_Value[i, id]).PadLeft(4, '0');
                    }
                    else
                    {
                        str = Conversion.Hex(md_Declarations.Reg_Value[i, id]).PadLeft(2, '0');
                    }

                    md_Declarations.Reg_Value_Temp[i, id] = Convert.ToInt32(str, 16);
                }
            }
        }
        /// <summary>
        /// Writes one line per saved register, "Reg(address) = valueh - name", with the address
        /// from Ext_Add_Conv(i, "IC"). A "Board Settings" block can follow. Load_Settings,
        /// Load_Settings_wizard and File_CRC read this layout: they find the address after "(" and
        /// the value two characters after "=", and they end both at the first "h". Plain registers
        /// are read again from the device through Get_Data before each line, and the StreamWriter
        /// creates or overwrites FileName.
        /// </summary>
        public static void Save_Settings(string FileName, int id, string load_type)
        {
            int i, j;
            string st;
            System.IO.StreamWriter MyWriter = new System.IO.StreamWriter(FileName);

            string data = "";

            var pmb_cmd_temp = new byte[33];



            i = 0;
            // Rows are visited in index order from 0 to 511, so the row 27 line always comes
            // before the lines for blocks 244 and 245.
            while (!(i > 511))
            {
                // Only RW or WO rows with flag 0 get a value line here; "B" rows go to the else
                // branch, and RO rows get no line.
                if (Conversions.ToBoolean(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                {
                    // Row 27 is not read with Get_Data; Get_Val("SMBALERT", id) is called and then
                    // the eight SMB_Val words for id are written as 32 hex digits, which the
                    // loaders cut back into SMB_Val four digits at a time.
                    if (i == 27)
                    {

                        md_Conversion.Get_Val("SMBALERT", id);

                        st = "Reg(" + md_Conversion.Ext_Add_Conv(i, "IC") + ") = ";

                        for (int j1 = 0, loopTo = 7; j1 <= loopTo; j1++)
                        {
                            // Each word takes four hex digits: 0x1F gets "00" and prints 001F,
                            // 0x3A0 gets "0" and prints 03A0, and from 4096 up no padding is
                            // added.
                            if (md_Declarations.SMB_Val[j1, id] < 256)
                            {

                                st = st + "00" + Conversion.Hex(md_Declarations.SMB_Val[j1, id]);

                            }
                            else if (md_Declarations.SMB_Val[j1, id] < 4096)
                            {
                                st = st + "0" + Conversion.Hex(md_Declarations.SMB_Val[j1, id]);
                            }
                            else
                            {

                                st = st + Conversion.Hex(md_Declarations.SMB_Val[j1, id]);
                            }
                        }
                        // The name after " - " is for the reader only; the loaders stop at the
                        // first "h" and never look past it.
                        st = st + "h" + " - " + Conversions.ToString(md_Declarations.Reg[i, 0]);
                        MyWriter.WriteLine(st);
                    }
                    else
                    {
                        // Row 463 passes the filter but gets no line, so a later load from this
                        // file leaves its staged value as it was.
                        if (i == 463)
                        {
                        }
                        else
                        {
                            Get_Data(i, id);
                            // Width 2 pads to four hex digits and any other width to two: 0x5 at
                            // width 1 prints 05, and 0x12AB at width 2 prints 12AB.
                            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 2], 2, false)))
                            {
                                data = Conversion.Hex(md_Declarations.Reg_Value[i, id]).PadLeft(4, '0');
                            }
                            else
                            {
                                data = Conversion.Hex(md_Declarations.Reg_Value[i, id]).PadLeft(2, '0');
                            }

                            MyWriter.WriteLine("Reg(" + md_Conversion.Ext_Add_Conv(i, "IC") + ") = " + data + "h" + " - " + Conversions.ToString(md_Declarations.Reg[i, 0]));
                        }
                    }
                }
                else if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "B", false)))
                {
                    if (i == 244 | i == 245)
                    {

                        if (i == 244)
                        {
                            pmb_cmd_temp = md_Declarations.pmb_cmd_reg[md_Declarations.Selected_ID];
                        }
                        else if (i == 245)
                        {
                            pmb_cmd_temp = md_Declarations.ext_cmd_reg[md_Declarations.Selected_ID];
                        }


                        st = "Reg(" + md_Conversion.Ext_Add_Conv(i, "IC") + ") = ";


                        // pmb_cmd_temp refers to the stored byte array itself, so changing a 63 at
                        // position 31 into 62 changes pmb_cmd_reg or ext_cmd_reg, not only this
                        // output.
                        if (pmb_cmd_temp[31] == 63)
                        {
                            pmb_cmd_temp[31] = 62;
                        }


                        // Byte 0 holds the block length, so the loop runs from the last data byte
                        // down to byte 0 and the line ends with the length: a block {2, 0xAB,
                        // 0x05} prints 05AB02. The loaders undo this by reading the text from its
                        // right end two digits at a time.
                        j = pmb_cmd_temp[0];
                        while (j >= 0)
                        {


                            // Bytes below 16 get a leading zero so that every byte takes exactly
                            // two digits, which the two-digit decoding on load depends on.
                            if ((short)pmb_cmd_temp[j] < 16)
                            {

                                st = st + "0" + Conversion.Hex((short)pmb_cmd_temp[j]);
                            }
                            else
                            {

                                st = st + Conversion.Hex((short)pmb_cmd_temp[j]);
                            }

                            j += -1;
                        }
                        st = st + "h" + " - " + Conversions.ToString(md_Declarations.Reg[i, 0]);
                        MyWriter.WriteLine(st);
                    }
                }

                i += 1;
            }


            // Board values are appended only while GUI_mode is set for Global_ID; without the
            // "Board Settings" line, Load_Settings with "All" or "Brd" closes all open forms
            // instead of loading.
            if ((bool)md_Declarations.GUI_mode[md_Declarations.Global_ID])
            {
                MyWriter.WriteLine("Board Settings");

                for (int j1 = 0, loopTo1 = 37; j1 <= loopTo1; j1++)
                {
                    // Each line is "name = value unit", and the loaders take the text from two
                    // characters after "=" up to the next space, so "X = 48 V" yields 48. The
                    // space before the unit stays even when the unit is empty, so that search
                    // still finds an end.
                    MyWriter.WriteLine(md_Declarations.Board_Name[j1, 0] + " = " + md_Declarations.Board[j1, id].ToString() + " " + md_Declarations.Board_Name[j1, 1]);

                }
            }

            MyWriter.Close();
            MyWriter.Dispose();
        }

        /// <summary>
        /// Loads a stored settings file in full for id from the application base directory, chosen
        /// by topologySelected: 2, 1 and 0 each have their own file, and any other value uses the
        /// custom one. The path is joined by plain concatenation, so it depends on BaseDirectory
        /// ending with a separator.
        /// </summary>
        public static void Load_Sim(int id, int topologySelected = 0)
        {
       
            if (topologySelected == 2)
                Load_Settings(System.AppDomain.CurrentDomain.BaseDirectory + "PhaseShiftBridgeRegMap.55s", id, "All");
            else if (topologySelected == 1)
                Load_Settings(System.AppDomain.CurrentDomain.BaseDirectory + "Half_bridgeRegMap.55s", id, "All");
            else if (topologySelected == 0)
                Load_Settings(System.AppDomain.CurrentDomain.BaseDirectory + "FullBridge_DefaultValues.55s", id, "All");
            else
                Load_Settings(System.AppDomain.CurrentDomain.BaseDirectory + "Custom_DefaultValues.55s", id, "All");

        }

        /// <summary>
        /// Parses a Save_Settings file the way Load_Settings does, but keeps board values in
        /// Board_Temp and Board_wiz_temp and writes registers to the device only for a "Cmd" load.
        /// load_type "All" or "Cmd" takes the register lines, and "All" or "Brd" takes the board
        /// lines. Register values land in Reg_Value_Temp, while row 27 goes straight into SMB_Val
        /// and blocks 244 and 245 straight into pmb_cmd_reg and ext_cmd_reg for Selected_ID.
        /// </summary>
        public static void Load_Settings_wizard(string FileName, int id, string load_type)
        {
            string InputConfigValuesMainWindow;
            int i, j;
            string str;
            int t, k;
            System.IO.StreamReader MyReader = new System.IO.StreamReader(FileName);

            string[] pArray = new string[2];
            bool load_set;
            load_set = true;

            md_Declarations.board_settings_exists = false;




            k = 0;
            i = 0;
            InputConfigValuesMainWindow = MyReader.ReadLine();

            while (InputConfigValuesMainWindow != null)
            {

                if (load_type == "All" | load_type == "Cmd")
                {

                    // The address is the text after "(" up to the first "h" that follows it. Val
                    // stops at the first character it cannot read as part of the number, so a
                    // closing parenthesis inside that span does not change the result; a line with
                    // no "(" is read from its start.
                    j = Strings.InStr(InputConfigValuesMainWindow, "(", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Mid(InputConfigValuesMainWindow, j + 1);
                    j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Left(str, j - 1);
                    t = (int)Math.Round(Conversion.Val("&H" + str + "&"));

                    // This is the same Ext_Add_Conv mapping in mode "4G" that Load_Reg_Map uses,
                    // so i is the Reg row the line refers to.
                    i = Conversions.ToInteger(md_Conversion.Ext_Add_Conv(t, "4G"));

                    // Lines are skipped for rows with no name, rows with the flag set, and rows
                    // whose access is not RW, WO or "B".
                    if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectNotEqual(md_Declarations.Reg[i, 0], "", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                    {
                        if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false))))
                        {
                            // The value starts two characters after "=", which skips the space,
                            // and ends at the first "h", the suffix Save_Settings adds; for
                            // "Reg(…) = 00A5h - NAME" the value is 00A5.
                            j = Strings.InStr(InputConfigValuesMainWindow, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Mid(InputConfigValuesMainWindow, j + 2);
                            j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Left(str, j - 1);

                            if (i == 27)
                            {

                                k = 0;
                                while (k <= 7)
                                {

                                    // Row 27 carries eight words of four hex digits each: word k
                                    // is characters 4k+1 to 4k+4, so word 2 is characters 9 to 12.
                                    // The words go directly into SMB_Val, with no staging table.
                                    md_Declarations.SMB_Val[k, id] = (int)Math.Round(Conversion.Val("&H" + Strings.Mid(str, k * 4 + 1, 4) + "&"));

                                    k += 1;
                                }
                            }
                            else
                            {

                                md_Declarations.Reg_Value_Temp[i, id] = (int)Math.Round(Conversion.Val("&H" + str + "&"));

                            }
                        }
                        else if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "B", false)))
                        {
                            j = Strings.InStr(InputConfigValuesMainWindow, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Mid(InputConfigValuesMainWindow, j + 2);
                            j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Left(str, j - 1);


                            // A new 33-byte array is built for each block line and stored as the
                            // new block, so the previous array for Selected_ID is replaced, not
                            // edited.
                            var pmb_cmd_temp = new byte[33];

                            int k1 = 0;
                            // The text is read from its right end two digits at a time, which
                            // undoes the reversed order Save_Settings writes. An odd number of
                            // digits makes str[j - 1] reach index -1 and throw, and more than 66
                            // digits overruns the 33 bytes.
                            j = str.Length - 1;
                            while (j >= 0)
                            {
                                pmb_cmd_temp[k1] = Conversions.ToByte("&H" + Conversions.ToString(str[j - 1]) + Conversions.ToString(str[j]));

                                k1++;
                                j -= 2;
                            }
                            // Block lines for "B" rows other than 244 and 245 are decoded and then
                            // dropped.
                            if (i == 244)
                            {
                                md_Declarations.pmb_cmd_reg[md_Declarations.Selected_ID] = pmb_cmd_temp;
                            }
                            else if (i == 245)
                            {
                                md_Declarations.ext_cmd_reg[md_Declarations.Selected_ID] = pmb_cmd_temp;
                            }
                        }

                    }
                }

                // The next line is read before the marker test, so the "Board Settings" line is
                // never parsed as a register and the board loop starts on the line after it.
                InputConfigValuesMainWindow = MyReader.ReadLine();

                if (InputConfigValuesMainWindow == "Board Settings")
                {
                    break;
                }
            }

            // If there is no marker, the first loop has already reached the end, this ReadLine
            // returns null, and Board_Temp keeps its previous contents.
            i = 0;
            InputConfigValuesMainWindow = MyReader.ReadLine();

            while (InputConfigValuesMainWindow != null)
            {

                // Board line n goes to Board_Temp[n, id]. For any other load type, each board line
                // instead copies all 38 current Board values into Board_Temp, so Board_Temp ends
                // equal to Board.
                if (load_type == "All" | load_type == "Brd")
                {
                    j = Strings.InStr(InputConfigValuesMainWindow, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Mid(InputConfigValuesMainWindow, j + 2);
                    j = Strings.InStr(str, " ", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Left(str, j - 1);

                    md_Declarations.Board_Temp[i, id] = Conversion.Val(str);
                }

                else
                {
                    for (i = 0; i <= 37; i++)
                        md_Declarations.Board_Temp[i, id] = md_Declarations.Board[i, id];

                }

                InputConfigValuesMainWindow = MyReader.ReadLine();
                i += 1;
            }


            // Board_wiz_temp receives the staged values for every load type, including old
            // Board_Temp contents when the file had no board lines.
            for (i = 0; i <= 37; i++)
                md_Declarations.Board_wiz_temp[i, id] = md_Declarations.Board_Temp[i, id];

            // Only a "Cmd" load pushes registers here: each RW or WO row with flag 0 is copied
            // from Reg_Value_Temp to Reg_Value and written by Set_Data. RW rows other than 27 are
            // read back by Check_Write, and any mismatch clears load_set.
            if (load_type == "Cmd")
            {
                for (int l = 0, loopTo6 = 511; l <= loopTo6; l++)
                {
                    if (Conversions.ToBoolean(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 3], 0, false))))
                    {

                        md_Declarations.Reg_Value[l, id] = md_Declarations.Reg_Value_Temp[l, id];
                        Set_Data(l, id);

                        if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "RW", false), l != 27)))
                        {
                            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(Check_Write(l, id), false, false)))
                            {
                                load_set = false;
                            }

                        }
                    }
                }
            }

            MyReader.Close();
            MyReader.Dispose();

        }



        /// <summary>
        /// Loads a Save_Settings file for id in three stages: register lines into Reg_Value_Temp,
        /// SMB_Val and the block tables; board lines into Board_Temp; then, if the board section
        /// was found or not needed, the staged registers are written to the device and the board
        /// values committed. "All" takes both parts and "Cmd" only registers. "Brd" takes only
        /// board values, and for it the device's current registers are staged so that the write
        /// pass puts them back unchanged.
        /// </summary>
        public static void Load_Settings(string FileName, int id, string load_type)
        {

            string st;
            int i, j;
            string str;
            int t, k;
            bool cnv = false, load_set, brd_reload;

            var coefficiant_list = new List<double>();

            System.IO.StreamReader MyReader = new System.IO.StreamReader(FileName);

            string[] pArray = new string[2];

            load_set = true;
            md_Declarations.board_settings_exists = false;


            k = 0;
            i = 0;
            st = MyReader.ReadLine();


            while (!(st == null))
            {
                if (load_type == "All" | load_type == "Cmd")
                {
                    // Address and value are cut out exactly as in Load_Settings_wizard, and
                    // File_CRC uses the same cuts, so all three follow the layout Save_Settings
                    // writes.
                    j = Strings.InStr(st, "(", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Mid(st, j + 1);
                    j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Left(str, j - 1);
                    t = (int)Math.Round(Conversion.Val("&H" + str + "&"));
                    i = Conversions.ToInteger(md_Conversion.Ext_Add_Conv(t, "4G"));

                    if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectNotEqual(md_Declarations.Reg[i, 0], "", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                    {
                        if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false))))
                        {
                            j = Strings.InStr(st, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Mid(st, j + 2);
                            j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Left(str, j - 1);
                            if (i == 27)
                            {

                                k = 0;
                                while (k <= 7)
                                {

                                    md_Declarations.SMB_Val[k, id] = (int)Math.Round(Conversion.Val("&H" + Strings.Mid(str, k * 4 + 1, 4) + "&"));

                                    k += 1;
                                }
                            }
                            else
                            {

                                md_Declarations.Reg_Value_Temp[i, id] = (int)Math.Round(Conversion.Val("&H" + str + "&"));
                            }
                        }
                        else if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "B", false)))
                        {

                            j = Strings.InStr(st, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Mid(st, j + 2);
                            j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                            str = Strings.Left(str, j - 1);


                            var pmb_cmd_temp = new byte[33];

                            k = 0;
                            j = str.Length - 1;
                            while (j >= 0)
                            {
                                // The same right-to-left two-digit decoding as in
                                // Load_Settings_wizard; k is reused as the byte index here and is
                                // set back to 0 before the board loop.
                                pmb_cmd_temp[k] = Conversions.ToByte("&H" + Conversions.ToString(str[j - 1]) + Conversions.ToString(str[j]));

                                k += 1;
                                j -= 2;
                            }


                            if (i == 244)
                            {
                                md_Declarations.pmb_cmd_reg[md_Declarations.Selected_ID] = pmb_cmd_temp;
                            }
                            else if (i == 245)
                            {
                                md_Declarations.ext_cmd_reg[md_Declarations.Selected_ID] = pmb_cmd_temp;
                            }
                        }

                    }
                }



                st = MyReader.ReadLine();

                if (st == "Board Settings")
                {
                    break;
                }
            }




            // An "All" or "Brd" load without a "Board Settings" line stops here: all open forms
            // are closed and neither registers nor board values are written. A "Cmd" load
            // continues whether or not the marker exists.
            if ((load_type == "All" | load_type == "Brd") & st != "Board Settings")
            {
                md_Conversion.close_all_open_form();
            }
            else
            {
                // For "Brd", every RW row with flag 0 is read from the device and staged, so the
                // write pass below rewrites the device's own values. WO rows are not read and keep
                // whatever Reg_Value_Temp held.
                if (load_type == "Brd")
                {
                    for (int l = 0, loopTo = 511; l <= loopTo; l++)
                    {
                        if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 3], 0, false))))
                        {
                            Get_Data(l, id);
                            md_Declarations.Reg_Value_Temp[l, id] = md_Declarations.Reg_Value[l, id];
                        }
                    }
                }
                // A register-only load keeps the current Board values, also from a file with no
                // board lines.
                else if (load_type == "Cmd")
                {
                    for (k = 0; k <= 37; k++)
                        md_Declarations.Board_Temp[k, id] = md_Declarations.Board[k, id];
                }

                coefficiant_list = new List<double>();
                k = 0;

                // The first loop has already consumed the marker, so this ReadLine returns the
                // first board line. k counts board lines from 0 with no upper bound, so the file
                // may not hold more board lines than Board_Temp has rows.
                st = MyReader.ReadLine();

                while (!(st == null))
                {
                    if (load_type == "All" | load_type == "Brd")
                    {

                        // The value is the text from two characters after "=" up to the next
                        // space, so "X = 48 V" gives 48; Val returns 0 for text it cannot read as
                        // a number.
                        j = Strings.InStr(st, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                        str = Strings.Mid(st, j + 2);
                        j = Strings.InStr(str, " ", Microsoft.VisualBasic.CompareMethod.Binary);
                        str = Strings.Left(str, j - 1);

                        md_Declarations.Board_Temp[k, id] = Conversion.Val(str);
                        var yg = md_Declarations.Board_Temp[36, id];
                        coefficiant_list.Add((double)md_Declarations.Board_Temp[k, id]);
                    }
                    else
                    {

                        for (k = 0; k <= 37; k++)
                            md_Declarations.Board_Temp[k, id] = md_Declarations.Board[k, id];

                    }


                    st = MyReader.ReadLine();

                    k += 1;



                }




                // load_board_trim_check compares the staged and current values of board items 11,
                // 29, 3 and 5. For each item that differs it already copies the staged value into
                // Board_trim, and it returns true only when none differ.
                bool load_board_trim_return = load_board_trim_check(id);

                // Check_File runs only in GUI mode and its result goes to cnv, but both branches
                // below set brd_reload to true, so the write pass runs in either case.
                if ((bool)md_Declarations.GUI_mode[md_Declarations.Global_ID])
                {
                    cnv = md_Conversion.Check_File(id);
                }



                if (cnv == false & (bool)md_Declarations.GUI_mode[md_Declarations.Global_ID])
                {
                    brd_reload = true;
                }
                else
                {
                    brd_reload = true;
                }

                // Outside Simulation_Mode the trim result is forced to false. The narrower
                // register set and the branch that leaves Board_trim alone are therefore taken
                // only in simulation with unchanged trim items.
                if (load_board_trim_return & md_Declarations.Simulation_Mode == false)
                {
                    load_board_trim_return = false;
                }

                if (brd_reload == true)
                {
                    for (int l = 0, loopTo4 = 511; l <= loopTo4; l++)
                    {

                        // With trims unchanged, rows 32, 41, 42, 56, 57, 344 and 345 are not
                        // written; otherwise every RW or WO row with flag 0 is copied from
                        // Reg_Value_Temp to Reg_Value and written.
                        if (load_board_trim_return == true)
                        {

                            if (Conversions.ToBoolean(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 3], 0, false)), l != 344), l != 345), l != 57), l != 56), l != 42), l != 41), l != 32)))
                            {
                                md_Declarations.Reg_Value[l, id] = md_Declarations.Reg_Value_Temp[l, id];
                                Set_Data(l, id);

                                // RW rows except 27 are read back, and any read-back that differs
                                // clears load_set. WO rows are written without a check, and
                                // Check_Write accepts register 208 whatever it reads.
                                if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "RW", false), l != 27)))
                                {
                                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(Check_Write(l, id), false, false)))
                                    {
                                        load_set = false;
                                    }
                                }
                            }
                        }

                        else if (Conversions.ToBoolean(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 3], 0, false))))
                        {
                            md_Declarations.Reg_Value[l, id] = md_Declarations.Reg_Value_Temp[l, id];
                            Set_Data(l, id);

                            if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[l, 1], "RW", false), l != 27)))
                            {
                                if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(Check_Write(l, id), false, false)))
                                {
                                    load_set = false;
                                }
                            }
                        }
                    }

                    // After the register pass, the eight SMB_Val words for id are sent one by one
                    // to register 27 with bit count 15, two bytes each, in order from word 0 to
                    // word 7.
                    for (int l = 0, loopTo5 = 7; l <= loopTo5; l++)
                        md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref md_Declarations.SMB_Val[l, id]);






                    // When trim items changed, or the device is real, Board takes all 38 staged
                    // values and Board_trim is refilled from staged items 11, 29, 3, 5 and 5, so
                    // trims 3 and 4 both come from item 5. Otherwise only Board is updated and
                    // Board_trim keeps its values.
                    if (load_board_trim_return == false)
                    {
                        for (i = 0; i <= 37; i++)
                        {
                            md_Declarations.Board[i, id] = md_Declarations.Board_Temp[i, id];
                        }
                        var vx = md_Declarations.Board[36, id];
                        var pArray1 = Strings.Split("11,29,3,5,5", ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);
                        for (i = 0; i <= 4; i++)
                            md_Declarations.Board_trim[i, id] = (double)(md_Declarations.Board_Temp[Conversions.ToInteger(pArray1[i]), id]);
                    }
                    else
                    {
                        for (i = 0; i <= 37; i++)
                            md_Declarations.Board[i, id] = (double)md_Declarations.Board_Temp[i, id];
                    }
                    md_Conversion.Cal_Nom(id);
                    if ((bool)md_Declarations.First_Board[id])
                    {
                        cnv = false;
                        str = ".." + Strings.Trim(Conversion.Str(md_Declarations.Device_Address[id, 3])) + "-" + Strings.Trim(Conversion.Hex(md_Declarations.Device_Address[id, 2])) + "h: Setup";


                    }

                }

                MyReader.Close();
                MyReader.Dispose();

                // GUI_mode for Global_ID is set on every load that reaches this point, whatever
                // its previous value.
                md_Declarations.GUI_mode[md_Declarations.Global_ID] = true;
            }
        }
           





        /// <summary>
        /// Returns the number of 1 bits over what the device holds. Each RW or WO row with flag 0,
        /// other than 27, 244 and 245, adds the set bits of the low byte of a fresh Get_Data read.
        /// Rows 27, 244 and 245 instead add the bits of every byte of the hex text Save_Settings
        /// would write for them, and that text is kept in column 1 of checksum_block.
        /// </summary>
        public static int Device_CRC(int id)
        {
            int pec = 0;
            int i, j;
            string pmbus_temp;
            string st = "";
            var pmb_cmd_temp = new byte[33];

            pmbus_temp = "";

            pec = 0;
            for (i = 0; i <= 511; i++)
            {
                if (Conversions.ToBoolean(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false)), i != 27), i != 244), i != 245)))
                {
                    Get_Data(i, id);
                    for (j = 0; j <= 7; j++)
                        pec = (int)Math.Round(pec + (md_Declarations.Reg_Value[i, id] & (long)Math.Round(Math.Pow(2.0d, j))) / Math.Pow(2.0d, j));
                }
                else
                {
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "B", false)))
                    {
                        // pmbus_temp is emptied for every "B" row but filled only for 244 and 245,
                        // with the bytes reversed and the length byte last, as in Save_Settings;
                        // the change from 63 to 62 below again edits the stored block.
                        pmbus_temp = "";
                        if (i == 244 | i == 245)
                        {
                            if (i == 244)
                            {
                                pmb_cmd_temp = md_Declarations.pmb_cmd_reg[md_Declarations.Selected_ID];
                            }
                            else if (i == 245)
                            {
                                pmb_cmd_temp = md_Declarations.ext_cmd_reg[md_Declarations.Selected_ID];
                            }

                            if (pmb_cmd_temp[31] == 63)
                            {
                                pmb_cmd_temp[31] = 62;
                            }


                            j = pmb_cmd_temp[0];
                            while (j >= 0)
                            {
                                if ((short)pmb_cmd_temp[j] < 16)
                                {
                                    pmbus_temp = pmbus_temp + "0" + Conversion.Hex((short)pmb_cmd_temp[j]);
                                }
                                else
                                {

                                    pmbus_temp = pmbus_temp + Conversion.Hex((short)pmb_cmd_temp[j]);
                                }

                                j += -1;
                            }

                            // Each two-digit pair is parsed and its set bits are added; an
                            // exception ends the pass and keeps the bits counted so far.
                            try
                            {
                                var loopTo4 = pmbus_temp.Length - 1;
                                for (j = loopTo4; j >= 0; j -= 2)
                                {
                                    int ii = Conversions.ToInteger("&H" + Conversions.ToString(pmbus_temp[j - 1]) + Conversions.ToString(pmbus_temp[j]));

                                    for (int k = 0; k <= 7; k++)
                                        pec = (int)Math.Round(pec + (ii & (long)Math.Round(Math.Pow(2.0, k))) / Math.Pow(2.0, k));
                                }
                            }
                            catch (Exception ex1)
                            {
                            }



                            if (i == 244)
                            {
                                md_Declarations.checksum_block[1, 1] = pmbus_temp;
                            }
                            else if (i == 245)
                            {
                                md_Declarations.checksum_block[2, 1] = pmbus_temp;
                            }
                        }
                    }

                    else if (i == 27)
                    {

                        // pmbus_temp is still empty at row 27, because blocks are appended only at
                        // 244 and 245, later in the loop; the 32 digits built here match the
                        // Save_Settings line for row 27.
                        md_Conversion.Get_Val("SMBALERT", id);



                        for (j = 0; j <= 7; j++)
                        {
                            if (md_Declarations.SMB_Val[j, id] < 256)
                            {

                                // Every word takes four hex digits, as Save_Settings writes it:
                                // "00" below 256, padding from 256 on.
                                pmbus_temp = pmbus_temp + "00" + Conversion.Hex(md_Declarations.SMB_Val[j, id]);

                            }
                            else
                            {

                                pmbus_temp = pmbus_temp + Conversion.Hex(md_Declarations.SMB_Val[j, id]).PadLeft(4, '0');
                            }
                        }


                        try
                        {
                            var loopTo5 = pmbus_temp.Length - 1;
                            for (j = loopTo5; j >= 0; j -= 2)
                            {
                                int ii = Conversions.ToInteger("&H" + Conversions.ToString(pmbus_temp[j - 1]) + Conversions.ToString(pmbus_temp[j]));
                                for (int k = 0; k <= 7; k++)
                                    pec = (int)Math.Round(pec + (ii & (long)Math.Round(Math.Pow(2.0, k))) / Math.Pow(2.0, k));
                            }
                        }
                        catch (Exception ex1)
                        {
                        }
                        // checksum_block rows 0, 1 and 2 hold the text for registers 27, 244 and
                        // 245. Column 1 holds the device's text, and File_CRC fills column 0 from
                        // a saved file.
                        md_Declarations.checksum_block[0, 1] = pmbus_temp;
                    }
                }
            }

            return pec;

        }

        /// <summary>
        /// Counts 1 bits over the register lines of a Save_Settings file up to the "Board Settings"
        /// line, on the same rules Device_CRC uses on the device. Plain RW or WO rows with flag 0
        /// count the low byte of their value, which is also kept in Reg_Value_CRC. Rows 27 and "B"
        /// rows count every byte of their hex text.
        /// </summary>
        public static int File_CRC(string FileName, int id)
        {
            int pec = 0;
            string st;
            int i, j;
            string str;
            int t;
            pec = 0;
            System.IO.StreamReader MyReader = new System.IO.StreamReader(FileName);

            st = MyReader.ReadLine();

            while (st != null)
            {
                j = Strings.InStr(st, "(", Microsoft.VisualBasic.CompareMethod.Binary);
                str = Strings.Mid(st, j + 1);
                j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                str = Strings.Left(str, j - 1);
                t = (int)Math.Round(Conversion.Val("&H" + str + "&"));

                i = Conversions.ToInteger(md_Conversion.Ext_Add_Conv(t, "4G"));

                // The row is chosen from the line's address exactly as the loaders choose it.
                // Plain rows need RW or WO access and flag 0, but any "B" row or row 27 is counted
                // whatever its flag.
                if (Conversions.ToBoolean(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false)), i != 27), i != 244), i != 245)))
                {
                    j = Strings.InStr(st, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Mid(st, j + 2);
                    j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Left(str, j - 1);
                    md_Declarations.Reg_Value_CRC[i, id] = (int)Math.Round(Conversion.Val("&H" + str + "&"));

                    for (j = 0; j <= 7; j++)
                        pec = (int)Math.Round(pec + (md_Declarations.Reg_Value_CRC[i, id] & (long)Math.Round(Math.Pow(2.0d, j))) / Math.Pow(2.0d, j));
                }
                else if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "B", false), i == 27)))
                {

                    j = Strings.InStr(st, "=", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Mid(st, j + 2);
                    j = Strings.InStr(str, "h", Microsoft.VisualBasic.CompareMethod.Binary);
                    str = Strings.Left(str, j - 1);
                    

                    // A value text of odd length makes str[j - 1] reach index -1 on the last pair;
                    // the catch ends the pass there and keeps the bits already added.
                    try
                    {
                        var loopTo1 = str.Length - 1;
                        for (j = loopTo1; j >= 0; j -= 2)
                        {
                            int ii = Conversions.ToInteger("&H" + Conversions.ToString(str[j - 1]) + Conversions.ToString(str[j]));
                            for (int k = 0; k <= 7; k++)
                                pec = (int)Math.Round(pec + (ii & (long)Math.Round(Math.Pow(2.0d, k))) / Math.Pow(2.0d, k));
                        }
                    }
                    catch (Exception ex1)
                    {
                    }




                    // The file's text for registers 244, 245 and 27 goes to column 0, beside the
                    // device text Device_CRC stores in column 1.
                    if (i == 244)
                    {
                        md_Declarations.checksum_block[1, 0] = str;
                    }
                    else if (i == 245)
                    {
                        md_Declarations.checksum_block[2, 0] = str;
                    }
                    else if (i == 27)
                    {
                        md_Declarations.checksum_block[0, 0] = str;
                    }
                }

                st = MyReader.ReadLine();

                if (st == "Board Settings")
                    break;
            }

            return pec;
        }




        /// <summary>
        /// Returns true when the staged board items 11, 29, 3 and 5 equal the current ones. Trim
        /// slot n pairs with entry n of "11,29,3,5,5", so slots 3 and 4 both follow item 5. For a
        /// changed item the staged value is also copied into its trim slot, so calling this check
        /// alters Board_trim.
        /// </summary>
        public static bool load_board_trim_check(int id)
        {
            bool tester = false;
            tester = true;
            var Arr = Strings.Split("11,29,3,5,5", ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);
            for (int i = 0; i <= 4; i++)
            {
                if (md_Declarations.Board[Conversions.ToInteger(Arr[i]), id] != md_Declarations.Board_Temp[Conversions.ToInteger(Arr[i]), id])
                {
                    md_Declarations.Board_trim[i, id] = (double)md_Declarations.Board_Temp[Conversions.ToInteger(Arr[i]), id];
                    tester = false;
                }
            }

            return tester;
        }




        /// <summary>
        /// "Write" sends Reg_Value to the device for every named RW or WO row with flag 0, and
        /// "Read" reads those rows into Reg_Value. After either case, or any other type (the ??
        /// turns null into an empty string), a final pass writes the same rows again. So "Read"
        /// ends by writing back the values it read, and "Write" writes each row twice.
        /// </summary>
        public static void Re_Load_Reg(int id, string type)
        {
            int i;

            switch (type ?? "")
            {
                case "Write":
                    {

                        i = 0;
                        while (i <= 511)
                        {

                            if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectNotEqual(md_Declarations.Reg[i, 0], "", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                            {

                                if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false))))
                                {
                                    Set_Data(i, id);

                                }
                            }

                            i += 1;
                        }




                        break;
                    }

                case "Read":
                    {

                        i = 0;
                        while (i <= 511)
                        {

                            if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectNotEqual(md_Declarations.Reg[i, 0], "", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                            {
                                if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false))))
                                {
                                    Get_Data(i, id);
                                }
                            }

                            i += 1;
                        }




                        break;
                    }
            }







            for (i = 0; i <= 511; i++)
            {
                if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectNotEqual(md_Declarations.Reg[i, 0], "", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                {
                    if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false))))
                    {
                        Set_Data(i, id);

                    }
                }

            }




        }

        /// <summary>
        /// Reads register regadd of device id into Reg_Value[regadd, id], using regadd as both
        /// table row and register. The bit count is 8 × width − 1, so width 1 gives 7 and width 2
        /// gives 15; the value arrives through the ref argument ii, which starts at 0.
        /// </summary>
        static void Get_Data(int regadd, int id)
        {
            int rb_num;
            int ii;

            ii = 0;

            rb_num = Conversions.ToInteger(Operators.SubtractObject(Operators.MultiplyObject(8, md_Declarations.Reg[regadd, 2]), 1));

            md_Aardvark_RALDAREN.I2C(id, regadd, "R", rb_num, 0, ref ii);

            md_Declarations.Reg_Value[regadd, id] = ii;
        }

        /// <summary>
        /// Writes to register regadd the value stored at row Ext_Add_Conv(regadd, "4G"), whose
        /// width also sets the bit count as in Get_Data. ii is a local int copy, so the table entry
        /// stays unchanged even though I2C takes it by ref.
        /// </summary>
        static void Set_Data(int regadd, int id)
        {
            int rb_num, ii;
            int s = Conversions.ToInteger(md_Conversion.Ext_Add_Conv(regadd, "4G"));

            rb_num = Conversions.ToInteger(Operators.SubtractObject(Operators.MultiplyObject(8, md_Declarations.Reg[s, 2]), 1));

            ii = md_Declarations.Reg_Value[s, id];

            md_Aardvark_RALDAREN.I2C(id, regadd, "W", rb_num, 0, ref ii);
        }

        /// <summary>
        /// Reads register regadd back and compares it with Reg_Value at the same mapped row
        /// Set_Data uses, with the same bit count. It returns a boxed bool, true on a match and
        /// always true for register 208, and callers compare it with false through VB object
        /// comparison.
        /// </summary>
        static object Check_Write(int regadd, int id)
        {


            object return_value = null;

            int ii, ii1;
            ii = 0;

            int s = Conversions.ToInteger(md_Conversion.Ext_Add_Conv(regadd, "4G"));

            ii1 = Conversions.ToInteger(Operators.SubtractObject(Operators.MultiplyObject(8, md_Declarations.Reg[s, 2]), 1));

            int jj = md_Declarations.Reg_Value[s, id];

            md_Aardvark_RALDAREN.I2C(id, regadd, "R", ii1, 0, ref ii);
            if (jj == ii | regadd == 208)
            {
                return_value = true;
            }
            else
            {
                return_value = false;
            }

            return return_value;
        }

        /// <summary>
        /// Loads Board and Board_trim for id from the EEPROM image in EEPROM_GUI_Val, whose column
        /// 3 is the one decoded. The image is accepted only if its first three entries are 1, 2 and
        /// 3, the header Save_Board_EEPROM writes. From entry 3 on, board item n uses entries (n +
        /// 1) × 3 to (n + 1) × 3 + 2, decoded by Mant_Exp in mode "V". An accepted image also sets
        /// First_Board for Selected_ID and GUI_mode.
        /// </summary>
        public static void Load_Board_EEPROM(int id)
        {
            int i;
            int ec;


            // The EEPROM is unlocked and "Check EEPROM" is requested before any read, and
            // EEPROM_Lock is then tested for Selected_ID, not id.
            md_Conversion.Set_Val("Unlock EEPROM", id, false);
            md_Conversion.Get_Val("Check EEPROM", id);

            if (md_Declarations.EEPROM_Lock[md_Declarations.Selected_ID] == 1)
            {
                // Region 182 is read first. If column 4 then lacks the 1, 2, 3 header, region 181
                // is read; otherwise all 512 entries of column 4 are copied into column 3. The
                // EEPROM is locked again afterwards.
                md_Aardvark_RALDAREN.EEPROM(id, 182, "R", 511, 0);
                if (!(md_Declarations.EEPROM_GUI_Val[0, 4, id] == 1 && md_Declarations.EEPROM_GUI_Val[1, 4, id] == 2 && md_Declarations.EEPROM_GUI_Val[2, 4, id] == 3))
                {
                    md_Aardvark_RALDAREN.EEPROM(id, 181, "R", 511, 0);
                }
                else
                {
                    for (i = 0; i <= 511; i++)
                        md_Declarations.EEPROM_GUI_Val[i, 3, id] = md_Declarations.EEPROM_GUI_Val[i, 4, id];
                }

                md_Conversion.Set_Val("Lock EEPROM", id, false);
            }


            if (md_Declarations.EEPROM_GUI_Val[0, 3, id] == 1 && md_Declarations.EEPROM_GUI_Val[1, 3, id] == 2 && md_Declarations.EEPROM_GUI_Val[2, 3, id] == 3)
            {

                // Entries 111 to 113 and 114 to 116 are the slots of board items 36 and 37.
                // Decoding them into Board_trim 0 and 1 only decides where the trims are read
                // from, since every branch below overwrites both.
                ec = md_Declarations.EEPROM_GUI_Val[111, 3, id];
                i = md_Declarations.EEPROM_GUI_Val[112, 3, id];
                int j = md_Declarations.EEPROM_GUI_Val[113, 3, id];
                md_Conversion.Mant_Exp("V", ref md_Declarations.Board_trim[0, id], ref i, ref ec, ref j);

                ec = md_Declarations.EEPROM_GUI_Val[114, 3, id];
                i = md_Declarations.EEPROM_GUI_Val[115, 3, id];
                j = md_Declarations.EEPROM_GUI_Val[116, 3, id];
                md_Conversion.Mant_Exp("V", ref md_Declarations.Board_trim[1, id], ref i, ref ec, ref j);


                // If either decoded value is above 200e3, the five trims come from the slots of
                // items 36 to 40 (entries 111 to 125). Otherwise they are first set from Board
                // items 11, 29, 3, 5 and 5 and then overwritten from the slots after item 37,
                // positions 38 to 42 (entries 117 to 131).
                if ((double)md_Declarations.Board_trim[0, id] > 200e3d || (double)md_Declarations.Board_trim[1, id] > 200e3d)
                {
                    for (i = 36; i <= 40; i++)
                    {
                        ec = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id];
                        int ii = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id];
                        int jj = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id];
                        md_Conversion.Mant_Exp("V", ref md_Declarations.Board_trim[i - 36, id], ref ii, ref ec, ref jj);
                    }
                }
                else
                {
                    md_Declarations.Board_trim[0, id] = (double)md_Declarations.Board[11, id];
                    md_Declarations.Board_trim[1, id] = (double)md_Declarations.Board[29, id];
                    md_Declarations.Board_trim[2, id] = (double)md_Declarations.Board[3, id];
                    md_Declarations.Board_trim[3, id] = (double)md_Declarations.Board[5, id];
                    md_Declarations.Board_trim[4, id] = (double)md_Declarations.Board[5, id];
                    for (i = 38; i <= 42; i++)
                    {
                        ec = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id];
                        int ii = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id];
                        int jj = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id];
                        md_Conversion.Mant_Exp("V", ref md_Declarations.Board_trim[i - 38, id], ref ii, ref ec, ref jj);
                    }
                }

                // All 38 board items are then decoded from entries 3 to 116.
                for (i = 0; i <= 37; i++)
                {
                    ec = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id];
                    int ii = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id];
                    int jj = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id];
                    md_Conversion.Mant_Exp("V", ref md_Declarations.Board[i, id], ref ii, ref ec, ref jj);
                }





                // The trims decoded above are replaced by values derived from five device
                // registers. Each is combined as entry 1 × 2^(entry 0): 3 and −2 give 0.75.
                md_Conversion.Get_Val("VOUT_Scale_Monitor", id);
                md_Conversion.Get_Val("VOUT_Scale_Loop", id);
                md_Conversion.Get_Val("IOUT_Cal_Gain", id);
                md_Conversion.Get_Val("VIN_Scale_Monitor", id);
                md_Conversion.Get_Val("IIN_Cal_Gain", id);
                double c = (double)md_Declarations.VOUT_Scale_Monitor[1, id]*Math.Pow(2d, md_Declarations.VOUT_Scale_Monitor[0, id]);

                // Trims 4 and 3 are Board[6] / c − Board[6]: with Board[6] = 12 and c = 0.75 that
                // is 16 − 12 = 4. Trim 2 is the IOUT_Cal_Gain value itself.
                c = (double)md_Declarations.Board[6, id] / c - (double)md_Declarations.Board[6, id];
                md_Declarations.Board_trim[4, id] = c;
                c = (double)md_Declarations.VOUT_Scale_Loop[1, id] * Math.Pow(2d, md_Declarations.VOUT_Scale_Loop[0, id]);
                c = (double)md_Declarations.Board[6, id] / c - (double)md_Declarations.Board[6, id];
                md_Declarations.Board_trim[3, id] = c;
                c = (double)md_Declarations.IOUT_Cal_Gain[1, id] * Math.Pow(2d, md_Declarations.IOUT_Cal_Gain[0, id]);
                md_Declarations.Board_trim[2, id] = c;
                c = (double)md_Declarations.VIN_Scale_Monitor[1, id] * Math.Pow(2d, md_Declarations.VIN_Scale_Monitor[0, id]);
                // Trim 1 is the reciprocal of the VIN_Scale_Monitor value, halved when Board[31]
                // is 1, times Board[2] × Board[30] / Board[1], minus Board[30]. Trim 0 is the
                // IIN_Cal_Gain value, halved on the same test, times Board[10] / Board[9]. A zero
                // divisor gives an infinite or NaN trim rather than an exception, because this is
                // double arithmetic.
                c = 1.0d / c;
                if ((double)md_Declarations.Board[31, id] == 1.0d)
                {
                    c = c / 2.0d;
                }
                md_Declarations.Board_trim[1, id] = c * (double)md_Declarations.Board[2, id] * (double)md_Declarations.Board[30, id] / (double)md_Declarations.Board[1, id] - (double)md_Declarations.Board[30, id];
                c = (double)md_Declarations.IIN_Cal_Gain[1, id] * Math.Pow(2d, md_Declarations.IIN_Cal_Gain[0, id]);
                if ((double)md_Declarations.Board[31, id] == 1.0d)
                {
                    c = c / 2.0d;
                }

                md_Declarations.Board_trim[0, id] = c * (double)md_Declarations.Board[10, id] / (double)md_Declarations.Board[9, id];

                trim_value_check(id);


                // First_Board is set for Selected_ID, while everything above used id.
                md_Declarations.First_Board[md_Declarations.Selected_ID] = true;


                md_Declarations.GUI_mode[md_Declarations.Global_ID] = true;
            }
            else
            {

                // An image without the header closes all open forms and leaves Board and
                // Board_trim as they were.
                md_Conversion.close_all_open_form();

            }
        }

        /// <summary>
        /// Uses the same EEPROM fetch and header check as Load_Board_EEPROM, but the trims always
        /// come from the slots after item 37, positions 38 to 42, and no device scale registers are
        /// read, so the stored trims are kept. A rejected image leaves everything unchanged and
        /// closes no forms.
        /// </summary>
        public static void Load_Board_EEPROM_password(int id)
        {
            int i;
            int ec;

            md_Conversion.Set_Val("Unlock EEPROM", id, false);
            md_Conversion.Get_Val("Check EEPROM", id);

            if (md_Declarations.EEPROM_Lock[md_Declarations.Selected_ID] == 1)
            {
                md_Aardvark_RALDAREN.EEPROM(id, 182, "R", 511, 0);
                if (!(md_Declarations.EEPROM_GUI_Val[0, 4, id] == 1 && md_Declarations.EEPROM_GUI_Val[1, 4, id] == 2 && md_Declarations.EEPROM_GUI_Val[2, 4, id] == 3))
                {
                    md_Aardvark_RALDAREN.EEPROM(id, 181, "R", 511, 0);
                }
                else
                {
                    for (i = 0; i <= 511; i++)
                        md_Declarations.EEPROM_GUI_Val[i, 3, id] = md_Declarations.EEPROM_GUI_Val[i, 4, id];
                }

                md_Conversion.Set_Val("Lock EEPROM", id, false);
            }

            if (md_Declarations.EEPROM_GUI_Val[0, 3, id] == 1 && md_Declarations.EEPROM_GUI_Val[1, 3, id] == 2 && md_Declarations.EEPROM_GUI_Val[2, 3, id] == 3)
            {

                for (i = 38; i <= 42; i++)
                {
                    ec = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id];
                    int ii = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id];
                    int jj = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id];
                    md_Conversion.Mant_Exp("V", ref md_Declarations.Board_trim[i - 38, id], ref ii, ref ec, ref jj);
                }


                for (i = 0; i <= 37; i++)
                {

                    ec = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id];
                    int ii = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id];
                    int jj = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id];
                    md_Conversion.Mant_Exp("V", ref md_Declarations.Board[i, id], ref ii, ref ec, ref jj);
                }


                trim_value_check(id);



                md_Declarations.First_Board[md_Declarations.Selected_ID] = true;


                md_Declarations.GUI_mode[md_Declarations.Global_ID] = true;
            }
        }

        /// <summary>
        /// Tests each trim against a band of ±20% around its Board item, pairing trims 0 to 4 with
        /// items 11, 29, 3, 5 and 5: Board[11] = 100 gives 80 to 120. Trim 4 is tested against the
        /// band computed for trim 3, since min and max are not recomputed. The bounds are rounded
        /// to float before the double comparison, and a negative item makes min exceed max, so any
        /// trim falls outside.
        /// </summary>
        public static void trim_value_check(int id)
        {
            float min, max;
            bool tester = true;
            min = (float)(md_Declarations.Board[11, id] - md_Declarations.Board[11, id] * 0.2d);
            max = (float)(md_Declarations.Board[11, id] + md_Declarations.Board[11, id] * 0.2d);
            if (md_Declarations.Board_trim[0, id] < (double)min | md_Declarations.Board_trim[0, id] > (double)max)
            {
                tester = false;
            }

            min = (float)(md_Declarations.Board[29, id] - md_Declarations.Board[29, id] * 0.2d);
            max = (float)(md_Declarations.Board[29, id] + md_Declarations.Board[29, id] * 0.2d);
            if (md_Declarations.Board_trim[1, id] < (double)min | md_Declarations.Board_trim[1, id] > (double)max)
            {
                tester = false;
            }

            min = (float)(md_Declarations.Board[3, id] - md_Declarations.Board[3, id] * 0.2d);
            max = (float)(md_Declarations.Board[3, id] + md_Declarations.Board[3, id] * 0.2d);
            if (md_Declarations.Board_trim[2, id] < (double)min | md_Declarations.Board_trim[2, id] > (double)max)
            {
                tester = false;
            }

            min = (float)(md_Declarations.Board[5, id] - md_Declarations.Board[5, id] * 0.2d);
            max = (float)(md_Declarations.Board[5, id] + md_Declarations.Board[5, id] * 0.2d);
            if (md_Declarations.Board_trim[3, id] < (double)min | md_Declarations.Board_trim[3, id] > (double)max)
            {
                tester = false;
            }

            if (md_Declarations.Board_trim[4, id] < (double)min | md_Declarations.Board_trim[4, id] > (double)max)
            {
                tester = false;
            }

        }

        /// <summary>
        /// Decodes Board for id from column 3 of EEPROM_GUI_Val after reading region 181 when the
        /// lock state allows. It does not try region 182, copy column 4 or touch Board_trim, and it
        /// does nothing more if the 1, 2, 3 header is absent.
        /// </summary>
        public static void Load_Only_EEPROM(int id)
        {
            int i;
            int ec;
            md_Conversion.Set_Val("Unlock EEPROM", id, false);
            md_Conversion.Get_Val("Check EEPROM", id);
            if (md_Declarations.EEPROM_Lock[md_Declarations.Selected_ID] == 1)
            {
                md_Aardvark_RALDAREN.EEPROM(id, 181, "R", 511, 0);
                md_Conversion.Set_Val("Lock EEPROM", id, false);
            }


            if (md_Declarations.EEPROM_GUI_Val[0, 3, id] == 1 && md_Declarations.EEPROM_GUI_Val[1, 3, id] == 2 && md_Declarations.EEPROM_GUI_Val[2, 3, id] == 3)
            {

                for (i = 0; i <= 37; i++)
                {

                    // For item 33 the code builds a string instead: the 24 entries from 102 become
                    // characters, and AES_Decrypt's result becomes Board_Password. Those entries
                    // span the slots of items 33 to 40. Item 34 is decoded from entries 171 to 173
                    // with mode "ME", and the other items from their usual slots with "V".
                    if (i == 33)
                    {
                        string password = "";
                        var loopTo = 23;
                        for (int j = 0; j <= loopTo; j++)
                            password = password + Conversions.ToString(Strings.Chr(md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + j, 3, id]));
                        md_Declarations.Board_Password = md_Conversion.AES_Decrypt(password, "Locked");
                    }
                    else if (i == 34)
                    {
                        ec = md_Declarations.EEPROM_GUI_Val[171, 3, id];
                        int ii = md_Declarations.EEPROM_GUI_Val[172, 3, id];
                        int jj = md_Declarations.EEPROM_GUI_Val[173, 3, id];
                        md_Conversion.Mant_Exp("ME", ref md_Declarations.Board[i, id], ref ii, ref ec, ref jj);
                    }
                    else
                    {
                        ec = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id];
                        int ii = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id];
                        int jj = md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id];
                        md_Conversion.Mant_Exp("V", ref md_Declarations.Board[i, id], ref ii, ref ec, ref jj);
                    }

                }




                md_Declarations.First_Board[md_Declarations.Selected_ID] = true;
            }
        }

        /// <summary>
        /// Stores Board and Board_trim for id in both columns 3 and 4 of EEPROM_GUI_Val and writes
        /// regions 182 and 181 to the device, only while GUI_mode is set for Global_ID. The layout
        /// is what the loaders decode: header 1, 2, 3 in entries 0 to 2, board item n in entries (n
        /// + 1) × 3 to (n + 1) × 3 + 2, and trims 0 to 4 in entries 117 to 131.
        /// </summary>
        public static void Save_Board_EEPROM(int id)
        {
            int i;
            int ec = 0;
            int ii = 0;
            int jj = 0;

            if ((bool)md_Declarations.GUI_mode[md_Declarations.Global_ID])
            {
                md_Declarations.EEPROM_GUI_Val[0, 3, id] = 1;
                md_Declarations.EEPROM_GUI_Val[1, 3, id] = 2;
                md_Declarations.EEPROM_GUI_Val[2, 3, id] = 3;

                md_Declarations.EEPROM_GUI_Val[0, 4, id] = 1;
                md_Declarations.EEPROM_GUI_Val[1, 4, id] = 2;
                md_Declarations.EEPROM_GUI_Val[2, 4, id] = 3;


                i = 0;
                while ((i <= 37))
                {

                    // Mant_Exp in mode "ME" gives ii, ec and jj for the value. They are stored in
                    // the order ec, ii, jj, which the loaders read back into the same arguments in
                    // mode "V".
                    md_Conversion.Mant_Exp("ME", ref md_Declarations.Board[i, id], ref ii, ref ec, ref jj);

                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id] = ec;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id] = ii;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id] = jj;

                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 4, id] = ec;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 4, id] = ii;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 4, id] = jj;


                    i += 1;
                }
                i = 38;
                while (!(i == 43))
                {
                    md_Conversion.Mant_Exp("ME", ref md_Declarations.Board_trim[i - 38, id], ref ii, ref ec, ref jj);
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 3, id] = ec;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 3, id] = ii;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 3, id] = jj;

                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3, 4, id] = ec;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 1, 4, id] = ii;
                    md_Declarations.EEPROM_GUI_Val[(i + 1) * 3 + 2, 4, id] = jj;


                    i += 1;
                }

                int l = 4;
                // Before the EEPROM writes, MFG_keycode is sent to command 215 of Selected_ID
                // through a block write with a length argument of 4. Test mode is then unlocked,
                // and it is locked again after both regions are written.
                md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 215, "W", ref md_Declarations.MFG_keycode, ref l);




                md_Conversion.Set_Val("Test Mode unlock", id, true);





                // Each region gets an "Re" call before its "W" call, region 182 first and then
                // 181, the two regions Load_Board_EEPROM reads.
                md_Aardvark_RALDAREN.EEPROM(id, 182, "Re", 511, 0);
                md_Aardvark_RALDAREN.EEPROM(id, 182, "W", 511, 0);

                md_Aardvark_RALDAREN.EEPROM(id, 181, "Re", 511, 0);
                md_Aardvark_RALDAREN.EEPROM(id, 181, "W", 511, 0);

                md_Conversion.Set_Val("Test Mode lock", id, true);







            }


        }

        /// <summary>
        /// Writes the device registers and the board data as an Intel HEX file. Each line is ":",
        /// then byte count, four-digit address, record type 00, the data bytes and a checksum, and
        /// the file ends with the type-01 record. Rows 0 to 255 are read from the device with their
        /// row as address. Rows 256 to 511 follow with addresses from Ext_Add_Conv(i, "hex"), and
        /// two fixed records at 0xD3 and 0xB6 complete the data.
        /// </summary>
        public static void Save_Hex(string FileName, int id)
        {
            int i;
            long checksum = 0L;
            System.IO.StreamWriter MyWriter = new System.IO.StreamWriter(FileName);
           
            var pmb_cmd_temp = new byte[33];
          
            string ss = "";
            for (i = 0; i <= 255; i++)
            {
                if (i == 27)
                {

                    md_Conversion.Get_Val("SMBALERT", id);

                    // The sum starts with the record's own header bytes, count 0x10 plus address
                    // 0x1B: 16 + 27 = 43. Each word then adds its high and low bytes.
                    checksum = 43L;
                    ss = ":10001B00";

                    for (int j = 0; j <= 7; j++)
                    {
                        if (md_Declarations.SMB_Val[j, id] < 256)
                        {

                            ss = ss + "00" + Conversion.Hex(md_Declarations.SMB_Val[j, id]);
                            checksum += (md_Declarations.SMB_Val[j, id] >> 8) + (md_Declarations.SMB_Val[j, id] & 255);

                        }
                        else if (md_Declarations.SMB_Val[j, id] < 4096)
                        {
                            ss = ss + "0" + Conversion.Hex(md_Declarations.SMB_Val[j, id]);
                            checksum += (md_Declarations.SMB_Val[j, id] >> 8) + (md_Declarations.SMB_Val[j, id] & 255);
                        }
                        else
                        {

                            ss += Conversion.Hex(md_Declarations.SMB_Val[j, id]);
                            checksum += (md_Declarations.SMB_Val[j, id] >> 8) + (md_Declarations.SMB_Val[j, id] & 255);
                        }
                    }

                    // 256 − sum, masked to a byte, is the two's-complement checksum, so all bytes
                    // of the record add to a multiple of 256; with no data the 43 above would give
                    // 213, or D5.
                    checksum = 256L - checksum;
                    checksum = (long)((int)checksum & 255);
                    ss += rHex(checksum);
                    MyWriter.WriteLine(ss);

                }

                // The preset sums are the header bytes plus the first data byte: 34 + 244 + 33 =
                // 311 for 0x22, 0xF4, 0x21, and 23 + 245 + 22 = 290 for 0x17, 0xF5, 0x16. The
                // block bytes follow in the reversed order Save_Settings uses, and the change from
                // 63 to 62 again edits the stored block.
                if (i == 244 | i == 245)
                {
                    if (i == 244)
                    {
                        pmb_cmd_temp = md_Declarations.pmb_cmd_reg[md_Declarations.Selected_ID];
                        ss = ":2200F40021";
                        checksum = 311L;
                    }
                    else if (i == 245)
                    {
                        pmb_cmd_temp = md_Declarations.ext_cmd_reg[md_Declarations.Selected_ID];
                        ss = ":1700F50016";
                        checksum = 290L;
                    }


                    if (pmb_cmd_temp[31] == 63)
                    {
                        pmb_cmd_temp[31] = 62;
                    }


                    for (int j = pmb_cmd_temp[0]; j >= 0; j += -1)
                    {
                        if (pmb_cmd_temp[j] < 16)
                        {

                            ss = ss + "0" + Conversion.Hex(pmb_cmd_temp[j]);
                            checksum += Conversion.Int((short)pmb_cmd_temp[j]);
                        }
                        else
                        {

                            ss += Conversion.Hex(pmb_cmd_temp[j]);
                            checksum += Conversion.Int((short)pmb_cmd_temp[j]);
                        }
                    }

                    checksum = 256L - checksum;
                    checksum = (long)((int)checksum & 255);
                    ss += rHex(checksum);
                    MyWriter.WriteLine(ss);

                }


                // Plain RW rows with flag 0, except 27, get one record each from a fresh Get_Data
                // read, and WO rows get none. Wider registers become two-byte records, high byte
                // first: 0x12AB at row 32 writes :0200200012AB21, where the checksum is 256 − (2 +
                // 32 + 18 + 171) = 33, or 21.
                if (Conversions.ToBoolean(Operators.AndObject(Operators.AndObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false)), i != 27)))
                {
                    Get_Data(i, id);
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(md_Declarations.Reg[i, 2], 1, false)))
                    {

                        // The value is written as 16 binary digits, and the first 8 are parsed
                        // back as the high byte; the low byte is value & 255.
                        var str = Convert.ToString(md_Declarations.Reg_Value[i, id], 2).PadLeft(16, '0');
                        checksum = 2 + i + Convert.ToInt32(Strings.Left(str, 8), 2) + ((int)md_Declarations.Reg_Value[i, id] & 255);
                        int i1 = (int)md_Declarations.Reg_Value[i, id] & 255;
                        int i2 = Convert.ToInt32(Strings.Left(str, 8), 2);
                        checksum = 256L - checksum;
                        checksum = (long)((int)checksum & 255);
                        MyWriter.WriteLine(":0200" + rHex(i) + "00" + rHex(i2) + rHex(i1) + rHex(checksum));
                    }
                    else
                    {
                        // One-byte records sum the count 1, the row as address and the value: row
                        // 5 holding 0x5A gives 1 + 5 + 90 = 96 and a checksum of A0.
                        checksum = 1 + i + md_Declarations.Reg_Value[i, id];
                        checksum = 256L - checksum;
                        checksum = (long)((int)checksum & 255);
                        MyWriter.WriteLine(":0100" + rHex(i) + "00" + rHex(md_Declarations.Reg_Value[i, id]) + rHex(checksum));
                    }

                }
            }

            // add starts at 0 and goes up on every pass whether or not a record is written, so it
            // always equals i − 256.
            int add = 0;
            for (i = 256; i <= 511; i++)
            {
                if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false))))
                {
                    Get_Data(i, id);
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(md_Declarations.Reg[i, 2], 1, false)))
                    {

                        var _str = Convert.ToString(md_Declarations.Reg_Value[i, id], 2).PadLeft(16, '0');
                        // Here the sum starts from 256 + add, which equals i, before the two data
                        // bytes; the written line again puts the high byte first.
                        checksum = 256 + add + Convert.ToInt32(Strings.Left(_str, 8), 2) + ((int)md_Declarations.Reg_Value[i, id] & 255);
                        int i1 = (int)md_Declarations.Reg_Value[i, id] & 255;
                        int i2 = Convert.ToInt32(Strings.Left(_str, 8), 2);
                        checksum = 256L - checksum;
                        checksum = (long)((int)checksum & 255);

                        var s1 = ":02" + Conversions.ToString(md_Conversion.Ext_Add_Conv(i, "hex")) + "00" + rHex(i1) + rHex(i2) + rHex(checksum);
                        MyWriter.WriteLine(":02" + Conversions.ToString(md_Conversion.Ext_Add_Conv(i, "hex")) + "00" + rHex(i2) + rHex(i1) + rHex(checksum));

                    }
                    else
                    {
                        // The one-byte sum starts from 255 + add, that is i − 1, before the value.
                        checksum = 255 + add + md_Declarations.Reg_Value[i, id];
                        checksum = 256L - checksum;
                        checksum = (long)((int)checksum & 255);
                        MyWriter.WriteLine(":01" + Conversions.ToString(md_Conversion.Ext_Add_Conv(i, "hex")) + "00" + rHex(md_Declarations.Reg_Value[i, id]) + rHex(checksum));

                    }
                }

                add += 1;
            }

            
            int qh, qm, ql;
          
            
            qh = 0;
            qm = 0;
            ql = 0;

            // This is a record of two zero bytes at 0xD3: the sum is count 2 plus 0xD3, 2 + 211 =
            // 213, so the checksum is 43, or 2B.
            checksum = 213L;
            checksum = 256L - checksum;
            checksum = (long)((int)checksum & 255);
            MyWriter.WriteLine(":0200D3000000" + rHex(checksum));

            // The board record sits at address 0xB6, the 182 Save_Board_EEPROM uses for its first
            // region, and repeats that layout: header 01 02 03, then three numbers per item. The
            // sum 423 is count 118 + address 182 + the leading 117 + 1 + 2 + 3.
            ss = rHex(1) + rHex(2) + rHex(3);
            checksum = 423L;
        
            for (i = 0; i <= 37; i++)
            {
                // qm, qh and ql take the places of ii, ec and jj in Save_Board_EEPROM and are
                // printed qh, qm, ql, its stored order.
                md_Conversion.Mant_Exp("ME", ref md_Declarations.Board[i, id], ref qm, ref qh, ref ql);
                checksum = checksum + qm + qh + ql;
                ss = ss + rHex(qh) + rHex(qm) + rHex(ql);
            }
           

            checksum = 256L - checksum;
            checksum = (long)((int)checksum & 255);
            // The count 118 covers the byte 117 and the 117 bytes after it: 3 header bytes plus 38
            // × 3 = 114.
            MyWriter.WriteLine(":" + rHex(110 + 8) + "00B600" + rHex(109 + 8) + ss + rHex(checksum));


            // end of file 
            MyWriter.WriteLine(":00000001FF");

            MyWriter.Close();
            MyWriter.Dispose();
      
        }

        /// <summary>
        /// Formats a number as hex with a leading zero below 16: 10 gives 0A and 200 gives C8.
        /// Values from 256 up are neither padded nor cut and give three or more digits.
        /// </summary>
        static string rHex(long s)
        {
            string return_value = null;

            if (s < 16L)
            {
                return_value = "0" + Conversion.Hex(s);
            }
            else
            {
                return_value = Conversion.Hex(s);
            }

            return return_value;
        }

        /// <summary>
        /// Adds one leading zero below 4096, so 0x5A0 gives 05A0 and 0xABCD stays ABCD.
        /// </summary>
        static string rHex_word(long s)
        {
            string return_value = null;

            if (s < 4096L)
            {
                return_value = "0" + Conversion.Hex(s);
            }
            else
            {
                return_value = Conversion.Hex(s);
            }

            return return_value;
        }

    }


}
