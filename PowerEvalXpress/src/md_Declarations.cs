/*
 * Holds the program's shared state as static fields of one class: serial numbers and handles for
 * up to eight Aardvark adapters, a device-address table, register images, board and wizard values,
 * measurements, flag snapshots and many per-device controller settings. Nearly every array has 64
 * as its last dimension, so one device slot number selects the same column in all of them. There
 * are no methods: other code reads and writes the fields directly and, because they are static,
 * shares one copy of each. Fields start at zero, false or null unless an initializer is given.
 */
using Avalonia.Controls;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Linq;

namespace Power_EvalXpress
{
    /// <summary>
    /// Declared as an ordinary class, but every member is static, so an instance would carry no
    /// state of its own. Callers reach each value as md_Declarations.Name, and a write from any
    /// part of the program is seen by every other part at once.
    /// </summary>
    public class md_Declarations
    {
        /// <summary>
        /// Starts as null and is not assigned anywhere in this class, so code that reads root or
        /// window has to run after they are set elsewhere, or check for null first.
        /// </summary>
        static public RootViewModelADP1055 root;
        static public MainWindow window;

        /// <summary>
        /// The eight slots make indices 0 through 7 the only valid ones. Row i of Ardvk_Handle_Ary
        /// belongs to the adapter stored in slot i here, so the two arrays have to be written
        /// together to stay in step.
        /// </summary>
        public static ushort[] Aardvark_Ary = new ushort[8]; //Holds up to 8 Aardvark serial numbers (max no of aardvarks available at once)
        /// <summary>
        /// Starts at 0. Because Aardvark_Ary and Ardvk_Handle_Ary have only 8 rows, a loop bounded
        /// by this count reaches past their end if the count goes above 8.
        /// </summary>
        public static long No_of_Aardvark = 0;               //Number of Aardvark devices currently plugged in 
        /// <summary>
        /// Columns 0 and 1 are the only valid second indices. The first index follows the slot
        /// order of Aardvark_Ary, giving 8 × 2 = 16 handle cells in all.
        /// </summary>
        public static int[,] Ardvk_Handle_Ary = new int[8,2];//Holds the 2 Handles of each Aardvark

        public static Boolean Scan = false;
        /// <summary>
        /// Both counts start at 0. Device_Address has 64 rows, so a count above 64 has no rows in
        /// that table to back it.
        /// </summary>
        public static int Num_Dev = 0;
        public static int Num_Dev_SUP = 0;
        public static Boolean Aardvk_Setup_Flag = false;
        /// <summary>
        /// Starts false. It is a separate field from simulation_mode_check further down, so writing
        /// one leaves the other unchanged.
        /// </summary>
        public static Boolean Simulation_Mode = false;
        /// <summary>
        /// Both start at 0, which is a valid index into every 64-wide array. Code that indexes with
        /// Global_ID or Selected_ID before any device is chosen therefore reads slot 0 rather than
        /// raising an out-of-range error.
        /// </summary>
        public static int Global_ID = 0;
        public static int Selected_ID = 0;
        /// <summary>
        /// Starts false and is one program-wide flag, not one per device.
        /// </summary>
        public static bool isTabLoaded = false;
        /// <summary>
        /// The valid C# indices are rows 0 to 63 and columns 0 to 3. The bracketed numbers in the
        /// note below count from 1, so the note's column 1 is column index 0 in code.
        /// Device_Address_Temp has a fifth column, so its index 4 has no counterpart here.
        /// </summary>
        public static int[,] Device_Address = new int[64,4];						// Device Address Array
        /*[1-64,1] = Device Address	// (Board under test)  ADP1055_Master_Rev4_1
         * [1-64,2] = Aardvark Number	// Index in Aardvark_Ary
         * [1-64,3] = Aardvark Handle 1	//Handle for SPI
         * [1-64,4] = Aardvark Handle 3	//Handle for I2C
         */
        public static int[,] Device_Address_Temp = new int[64,5];					// Device Address Array
        /*[1-64,1] = Device Address
         * [1-64,2] = Aardvark Number	// Index in Aardvark_Ary
         * [1-64,3] = Aardvark Handle 1	//Handle for SPI
         * [1-64,4] = Aardvark Handle 3	//Handle for I2C
         * [1-64,5] = Generic Device ID	//Devive ID sent when queried
         */
        public static bool[] First_Board = new bool[64];							//Multi: first board is considered master
        /// <summary>
        /// Of these three flags, only isOCUVFAstClicked starts true. isOCFAstClicked and
        /// isUCFAstClicked start false.
        /// </summary>
        public static bool isOCUVFAstClicked = true;
        public static bool isOCFAstClicked = false;
        public static bool isUCFAstClicked = false;
        
       
       
        public static bool board_settings_exists = false;							//Flag to see controller/board settings values exist
        /// <summary>
        /// Holds one int per device slot, and every entry is 0 until a value is stored. The 170 in
        /// the note is 0xAA in hexadecimal, the same test value named for Testmode_Lock.
        /// </summary>
        public static int[] EEPROM_Lock = new int[64];                              //Index 0 of password, if not 170 then recovery mode
        public static int[] Testmode_Lock = new int[64];                            //Index 1 of password, if not 170 then Test mode locked
        public static int[] FlagsType = new int[64];								//1 if proper controller fw version, 0 if nvm, disables hex read/write buttons
        /// <summary>
        /// One flag per device slot, all false at start.
        /// </summary>
        public static bool[] BoardFileLoad = new bool[64];
        /// <summary>
        /// Eleven entries, indices 0 to 10, shared by all devices rather than kept per slot.
        /// </summary>
        public static int[] GUI_settings = new int[11];
            //{ Buck,
            //     Ch1 Ch2 Ch3 Ch4,
            //     Ch1 Ch2 Ch3 Ch4,
            //     Ch1 Ch2 Ch3 Ch4,
            //     Ch1 Ch2       ,
            //     Ch1 Ch2       ,
            //     Ch1 Ch2         }
        public static bool[] GUI_mode = new bool[64];// false: simple mode, true: advanced mode
        /// <summary>
        /// Cells are typed object, so each can hold a string or a boxed number and must be cast
        /// back to its type when read. Every cell is null until filled, so a cast or a method call
        /// on an unfilled cell fails.
        /// </summary>
        public static object[,] Reg = new object[512, 5];							//(0)Register, (1)Name,			(2)TooltipHeading,				(3)Tooltip,			(4)TooltipFooter
        /// <summary>
        /// 511 is the last valid row of each 512-row register array, such as Reg, Reg_Value,
        /// Reg_Value_Temp, Reg_PWM and Reg_Value_CRC. A loop over registers therefore runs from 0
        /// through Max_Reg_Val inclusive. As a const, its value is compiled into each place that
        /// uses it.
        /// </summary>
        public const int Max_Reg_Val = 511;
        /// <summary>
        /// Seventeen entries, indices 0 through 16, not kept per device.
        /// </summary>
        public static int[] bit_var = new int[17];
        //Reg checkboxes
        public static int[,] Reg_Value = new int[512,64];						// Register ID, Value
        /// <summary>
        /// Has the same [512,64] shape as Reg_Value, 32,768 ints, so a copy between the two can go
        /// cell for cell with no index mapping. The register index comes first and the device slot
        /// second.
        /// </summary>
        public static int[,] Reg_Value_Temp = new int[512,64];						// Register ID, Value
        /// <summary>
        /// Also [512,64] and indexed like Reg_Value: register first, device slot second.
        /// </summary>
        public static int[,] Reg_PWM = new int[512 , 64];
        //Board tab checkboxes
        public const int Max_Board_Val = 37;
        /// <summary>
        /// Rows run from 0 to 37, and 37 is Max_Board_Val; there is one column per device slot.
        /// Board_wiz, Board_wiz_temp and Board_Temp share this [38,64] shape, so values can move
        /// between them using the same indices.
        /// </summary>
        public static double[,] Board = new double[38,64];							// Checkbox ID, Value
        public static double[,] Board_wiz = new double[38 , 64];
        public static double[,] Board_wiz_temp = new double[38 , 64];
        /// <summary>
        /// One voltage per device slot; wiz_frequency below keeps three values per slot.
        /// </summary>
        public static double[] Board_wiz_voltage = new double[64];
        public static double[,] wiz_frequency = new double[3 , 64];
        /// <summary>
        /// Six rows per device slot, far fewer than the 38 rows of Board.
        /// </summary>
        public static double[,] Board_trim = new double[6,64];						// TRIMxx, TRIMx_ADC xx=1,2,3, x=1,2,3,4
        public static double[,] Board_Temp = new double[38,64];					// Temporary save of board changes
        /// <summary>
        /// Not kept per device: it has 38 rows, matching the row count of Board, with two strings
        /// per row, all null until assigned.
        /// </summary>
        public static string[,] Board_Name = new string[38 , 2];
        /// <summary>
        /// One string for the whole program, null until assigned.
        /// </summary>
        public static string Board_Password;

        //for config file write, need access to CRC value
        public static int[,] Reg_Value_CRC = new int[512,64];						// Register ID, Value
        /// <summary>
        /// 256 entries, sized independently of the 64 device slots and the 512 register rows.
        /// </summary>
        public static int[] CRC_Val = new int[256];								// Save CRC on open

        /// <summary>
        /// One flag per device slot, all false at start.
        /// </summary>
        public static bool[] Unlock = new bool[64];								// Unlock flag

        // Variables for VMUX get
        public static float[,] Output_Voltage = new float[4,64];
        /// <summary>
        /// Each VMUX array in this group is [4,64]: four floats per device slot, with the slot as
        /// the second index. For a given id, Output_Voltage[k, id] and Input_Voltage[k, id]
        /// therefore refer to the same device.
        /// </summary>
        public static float[,] Output_Current = new float[4,64];
        public static float[,] Output_Power = new float[4,64];
        public static float[,] Input_Voltage = new float[4,64];
        public static float[,] Input_Current = new float[4,64];
        public static float[,] Input_Power = new float[4,64];
        public static float[,] External_Temperature_1 = new float[4,64];
        public static float[,] External_Temperature_2 = new float[4,64];
        public static float[,] Internal_Temperature = new float[4,64];

        // Variables for Ext Flags Get for controller (board has possibly been moved)
        public static float[,] Duty_Cycle = new float[4,64];
        /// <summary>
        /// Has the same [4,64] shape as Duty_Cycle: four floats per device slot.
        /// </summary>
        public static float[,] Frequency = new float[4,64];
        /// <summary>
        /// Sixteen rows per device slot. bb_status_word uses the same 16 as its first dimension, so
        /// status rows line up one to one.
        /// </summary>
        public static int[,] Status_Word = new int[16,64];
        /// <summary>
        /// Twenty rows per device slot, the same count as the first dimension of bb_fault_flags, so
        /// their rows line up one to one.
        /// </summary>
        public static int[,] Fault_Flags = new int[20,64];
        /// <summary>
        /// Twenty-eight rows per device slot. Flags_Name and bb_flags also use 28, so a row index k
        /// means the same flag row in all three.
        /// </summary>
        public static int[,] Flags = new int[28,64];
        public static string[] Flags_Name = new string[28];

        /// <summary>
        /// One string per device slot, all null until assigned.
        /// </summary>
        public static string[] C_First_Flag = new string[64];
        /// <summary>
        /// A float per slot, kept apart from the int arrays CS2_Reg and CS2_Range declared further
        /// down.
        /// </summary>
        public static float[] CS2_val = new float[64];
        /// <summary>
        /// One flag for the whole program, false at start, not kept per device.
        /// </summary>
        public static bool IsOutputOff = false;

        //Variables for settings mismatch
        //Ext settings
        public static int[] Cont_Pol = new int[64];
		/// <summary>
		/// Each setting here keeps one int per device slot, 0 until it is read from a device or
		/// set.
		/// </summary>
		public static int[] SW_On_Off = new int[64];
        public static int[] SW_Stop = new int[64];
        public static int[] HW_Stop = new int[64];
        public static int[] HW_SW_Type = new int[64];
        //PMBus settings
        public static int[] OS_Protect_dis = new int[64];
        /// <summary>
        /// Like OS_Protect_dis, one int per device slot.
        /// </summary>
        public static int[] OS_protect_speed = new int[64];
        //Ext settings
        public static int[,] IIN_Cal_Gain = new int[2,64];
        /// <summary>
        /// Two rows per device slot. IOUT_Cal_Gain and IOUT_Cal_Offset below have three rows each,
        /// so loops over these arrays need their own bounds.
        /// </summary>
        public static int[,] VIN_Scale_Monitor = new int[2,64];
        public static int[,] IOUT_Cal_Gain = new int[3,64];
        public static int[,] IOUT_Cal_Offset = new int[3,64];
        public static int[,] VOUT_Scale_Monitor = new int[2,64];
        public static int[,] VOUT_Scale_Loop = new int[2,64];
        //PMBus settings
        public static float[] VOUT_EXP = new float[64];
        /// <summary>
        /// One float per device slot, the same shape as VOUT_EXP.
        /// </summary>
        public static float[] VOUT_COMMAND = new float[64];
        public static float[] VOUT_TRIM = new float[64];
        public static float[] VOUT_CAL_OFFSET = new float[64];
        public static float[] VOUT_MAX = new float[64];
        // Ext settings
        public static float[,] VOUT_TRANSITION_RATE = new float[3,64];
        // PMBus settings
        public static float[,] VOUT_DROOP = new float[3, 64];
        /// <summary>
        /// Kept as int, while its neighbours around it are float arrays.
        /// </summary>
        public static int[] VOUT_DROOP_SMPL_R = new int[64];
        /// <summary>
        /// The four VOUT limit arrays keep one float per device slot each.
        /// </summary>
        public static float[] VOUT_OV_FAULT_LIMIT = new float[64];
		public static float[] VOUT_OV_WARN_LIMIT = new float[64];
        public static float[] VOUT_UV_WARN_LIMIT = new float[64];
		public static float[] VOUT_UV_FAULT_LIMIT = new float[64];
        //Ext settings
        public static float[,] VOUT_OV_FAST_SETTING = new float[3,64];
        /// <summary>
        /// VOV_Sampling is an int per slot, while Vout_trans_dis is a float per slot.
        /// </summary>
        public static int[] VOV_Sampling = new int[64];
        public static float[] Vout_trans_dis = new float[64];
        //PMBus setting
        public static float[] PGOOD_ON = new float[64];
        /// <summary>
        /// PGOOD_ON and PGOOD_OFF keep one float per slot, while POUT_OP_FAULT_LIMIT keeps three
        /// rows per slot.
        /// </summary>
        public static float[] PGOOD_OFF = new float[64];
        public static float[] IOUT_OC_LV_FAULT_LIMIT = new float[64];
        public static float[,] POUT_OP_FAULT_LIMIT = new float[3,64];
        //Ext settings
        public static float[,] IOUT_OC_FAULT_LIMIT = new float[3,64];
        /// <summary>
        /// These current limit arrays are all [3,64]: three floats per device slot.
        /// </summary>
        public static float[,] IOUT_OC_WARN_LIMIT = new float[3,64];
        public static float[,] IOUT_UC_FAULT_LIMIT = new float[3,64];
        public static float[,] IOUT_OC_FAST_SETTING = new float[3,64];
        public static float[,] IOUT_UC_FAST_SETTING = new float[3,64];
        public static float[] IOUT_UC_FAST_POLE = new float[64];
        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] CS2_Sense = new int[64];
        //PMBus setting
        public static float[] CS_Range = new float[] { 30, 60, 480 };
		/// <summary>
		/// Paired by index with CS_Range: 21 of 30 is 70%, 45 of 60 is 75%, and 414 of 480 is
		/// 86.25%. Both arrays hold three entries, not 64, so they are not indexed by device slot.
		/// As static arrays, their elements can still be overwritten at run time.
		/// </summary>
		public static float[] CS_Range_Usable = new float[] { 21, 45, 414 };
		/// <summary>
		/// One int per device slot, separate from CS2_Range further down.
		/// </summary>
		public static int[] CS2_Range_Reg = new int[64];
        // Ext settings
        public static int[] CC_Mode_Thresholds = new int[64];
        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] CBC_Protect = new int[64];
        // PMBus settings
        public static float[,] VIN_ON = new float[3,64];
        /// <summary>
        /// VIN_ON and VIN_OFF keep three floats per slot, while slew_rate keeps one int.
        /// </summary>
        public static float[,] VIN_OFF = new float[3,64];
        public static int[] slew_rate = new int[64];
        //Ext settings
        public static float[,] IIN_FAST_OC_FAULT_LIMIT = new float[3,64];
        /// <summary>
        /// Like IIN_FAST_OC_FAULT_LIMIT, these input limit arrays are [3,64].
        /// </summary>
        public static float[,] IIN_OC_FAULT_LIMIT = new float[3,64];
        public static float[,] VIN_OV_FAULT_LIMIT = new float[3,64];
        public static float[,] VIN_UV_FAULT_LIMIT = new float[3,64];
        // PMBus settings
        public static int[,] GPIO_IO = new int[4,64];
        /// <summary>
        /// GPIO_IO, GPIO_Pol and GPIO_Func are all [4,64]: four ints per device slot.
        /// </summary>
        public static int[,] GPIO_Pol = new int[4,64];
        public static int[,] GPIO_Func = new int[4,64];
        //Ext setting
        public static int[] snub = new int[64];
        //PMBus settings
        public static int[] snub_on_time = new int[64];
        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] snub_delay = new int[64];
        //Ext settings
        public static int[,] PGOOD1_IP = new int[16,64];
        /// <summary>
        /// Sixteen rows per device slot, like PGOOD1_IP. The debounce arrays below keep one int per
        /// slot.
        /// </summary>
        public static int[,] PGOOD2_IP = new int[16,64];
        public static int[] PGOOD1_ON_Deb = new int[64];
        public static int[] PGOOD2_ON_Deb = new int[64];
        public static int[] PGOOD1_OFF_Deb = new int[64];
        public static int[] PGOOD2_OFF_Deb = new int[64];
        //Ext settings
        public static int[,] SMB1_IP = new int[16,64];
        /// <summary>
        /// Seventeen rows (0 to 16), one more than SMB1_IP, so loops over the two arrays need
        /// different bounds.
        /// </summary>
        public static int[,] SMB2_IP = new int[17,64];
        public static int[,] SMB_Val = new int[8,64];
        /// <summary>
        /// Flags1 has 16 rows per slot; Flags2 to Flags4 and LFlags1 to LFlags4 have 8 each.
        /// </summary>
        public static int[,] Flags1 = new int[16,64];
        public static int[,] Flags2 = new int[8,64];
        public static int[,] Flags3 = new int[8,64];
        public static int[,] Flags4 = new int[8,64];
        public static int[,] LFlags1 = new int[8,64];
        public static int[,] LFlags2 = new int[8,64];
        public static int[,] LFlags3 = new int[8,64];
        public static int[,] LFlags4 = new int[8,64];

        // ADC values
        public static float[,] IPV_Nom = new float[3,64];
        /// <summary>
        /// The _Nom arrays are [3,64] and the _Val arrays below are single floats per slot.
        /// </summary>
        public static float[,] IPI_Nom = new float[3,64];
        public static float[,] IPP_Nom = new float[3,64];
        public static float[,] OPV_Nom = new float[3,64];
        public static float[,] OPI_Nom = new float[3,64];
        public static float[,] OPP_Nom = new float[3,64];
        public static float[,] VS1_Nom = new float[3,64];
        public static float[,] VS2_Nom = new float[3,64];
        public static float[,] Temp_Nom = new float[3,64];
        public static float[,] SB_Nom = new float[3,64];
        public static float[,] Mod_Nom = new float[3,64];
        public static float[] IPV_Val = new float[64];
        public static float[] IPI_Val = new float[64];
        public static float[] IPP_Val = new float[64];
        public static float[] OPV_Val = new float[64];
        public static float[] OPI_Val = new float[64];
        public static int[] CS2_Reg = new int[64];
        public static float[] OPP_Val = new float[64];
        public static float[] VS1_Val = new float[64];
        public static float[] VS2_Val = new float[64];
        public static float[] Temp_Val = new float[64];
        public static float[] SB_Val = new float[64];
        public static float[] Mod_Val = new float[64];
        /// <summary>
        /// Thirty-one rows per device slot, 1,984 floats in all, beside the single per-slot
        /// DR_Avg_Val.
        /// </summary>
        public static float[,] DR_Val = new float[31 , 64];
        public static float[] DR_Avg_Val = new float[64];
        /// <summary>
        /// Frequencies come in pairs: a float value array and an int register array, each one per
        /// slot.
        /// </summary>
        public static float[] SwitchFreq_Val = new float[64];
        public static int[] SwitchFreq_Reg = new int[64];
        public static float[] AuxFreq_Val = new float[64];
        public static int[] AuxFreq_Reg = new int[64];
        /// <summary>
        /// Three rows per device slot.
        /// </summary>
        public static float[,] T4DC = new float[3,64];
        /// <summary>
        /// The trim arrays keep one int per device slot.
        /// </summary>
        public static int[] VS2Trim = new int[64];
        public static int[] VS1Trim = new int[64];
        public static int[] VS3Trim = new int[64];
        public static int[] HFADCTrim = new int[64];
        public static int[] HFADCVal = new int[64];

        //Variables for flags optimization
        public static int[] Testmodestatus = new int[64];
        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] OVS = new int[64];
        public static int[] VS3_Regul = new int[64];
        public static int[] VS3OVPLimit = new int[64];
        public static int[] VS1OVPLimit = new int[64];
        public static int[] VS1UVPLimit = new int[64];
        public static int[] VS1FOVPLimit = new int[64];
        public static int[] VS3OVPDebounce = new int[64];
        public static int[] VS1OVPDebounce = new int[64];
        public static int[] VS1FOVPDebounce = new int[64];
        public static int[] VSR = new int[64];
        /// <summary>
        /// These _F arrays are [3,64]: three values per device slot.
        /// </summary>
        public static float[,] vout_trans = new float[3,64];
        public static int[,] VS3OVP_F = new int[3,64];
        public static int[,] Reverse_Voltage_F = new int[3,64];
        public static int[,] VS1OVP_F = new int[3,64];
        public static int[,] VS1UVP_F = new int[3,64];
        public static int[,] CS1FOCP_F = new int[3,64];
        public static int[,] CS1AOCP_F = new int[3,64];
        public static int[,] CS2AOCP_F = new int[3,64];
        public static int[,] Share_F = new int[3,64];
        public static int[,] Flagin_F = new int[3,64];
        public static int[,] OTP_F = new int[3,64];
        public static int[,] Voltage_Sense_F = new int[3,64];
        public static int[,] ACSNS_F = new int[3,64];
        /// <summary>
        /// Four rows per slot, unlike the three-row _F arrays above.
        /// </summary>
        public static int[,] VDDVCORE_F = new int[4,64];
        public static int[] PSRE = new int[64];
        /// <summary>
        /// Eight bool rows per slot, all false at start.
        /// </summary>
        public static bool[,] Disable_F = new bool[8,64];
        public static bool[] Flag_SD = new bool[64];

        //FF optimization
        public static float[,] FF_XY = new float[4,64];

        //Variables for DCDC optimization
        public static float[,] ZeroFreq = new float[3,64];
        /// <summary>
        /// These frequency and gain arrays keep three floats per device slot.
        /// </summary>
        public static float[,] PoleFreq = new float[3,64];
        public static float[,] EFreq = new float[3,64];
        public static float[,] HFGain = new float[3,64];
        public static float[,] LFGain = new float[3,64];
        public static float[] SwitchFreq_F = new float[64];
        /// <summary>
        /// These settings keep one int per device slot.
        /// </summary>
        public static int[] FTS = new int[64];
        public static int[] FTE = new int[64];
        public static int[] Double_NLGain = new int[64];
        public static int[] LF_Gain = new int[64];
        /// <summary>
        /// One bool per device slot, false at start.
        /// </summary>
        public static bool[] Full_Bridge = new bool[64];
        public static float[,] Bu_ZeroFreq = new float[3,64];
        public static float[,] Au_PoleFreq = new float[3,64];
        public static float[,] Cu_HFGain = new float[3,64];
        public static float[,] Du_LFGain = new float[3,64];
        /// <summary>
        /// Four rows per device slot.
        /// </summary>
        public static int[,] NL_Gain = new int[4,64];
        public static int[] E_Type = new int[64];
        public static float[,] Eu_Freq = new float[3,64];
        public static float[] Filter_Freq = new float[64];

        /// <summary>
        /// These dead-time values are single doubles, shared by all devices, each starting at 0.1.
        /// </summary>
        public static double SRDT_FB = 0.1;
        public static double SWDT_FB = 0.1;
        public static double SRDT_HB = 0.1;
        public static double SWDT_HB = 0.1;
        public static double APDT = 0.1;

        public static double SRDT_PSFB = 0.1;
        /// <summary>
        /// Also a single double starting at 0.1.
        /// </summary>
        public static double PADT = 0.1;

        //Variables for ADC Range optimization
        public const double VFF_ADC = 1.57;
        /// <summary>
        /// These are const, so their values are fixed at compile time and cannot be changed at run
        /// time, unlike the static fields around them.
        /// </summary>
        public const double VS_ADC = 1.55;
        public const double VS_ADC_Usable = 1.6;
        public const double ideal_ADC = 1.6;
        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] HF_ADC = new int[64];

        public const double CS1ADC_V_Range = 1.56;
        /// <summary>
        /// 3584 / 4095 is about 0.875, so CS2_C_Range is roughly seven eighths of ADC_C_Range.
        /// </summary>
        public const int ADC_C_Range = 4095;
        public const int CS2_C_Range = 3584;
        /// <summary>
        /// A plain static float, not const, and 0 until assigned. In float arithmetic, dividing by
        /// it while it is 0 gives infinity or NaN rather than an exception.
        /// </summary>
        public static float CS1_V_Range;
        /// <summary>
        /// Stored as the fraction 0.2 in a double.
        /// </summary>
        public const double trim_percent = 0.2;

        //CS2 range vars
        public static float VoutMax;
        /// <summary>
        /// VoutMax, VoutUsable, IoutMax and IoutUsable are single floats shared by all devices, 0
        /// until assigned.
        /// </summary>
        public static float VoutUsable;
        public static float IoutMax;
        public static float IoutUsable;

        //Spy settings
        public const int AVG = 30;                                                      // Number of samples to average
        /// <summary>
        /// LFG and HFG start at 0, and the four bool flags below start false; none is kept per
        /// device.
        /// </summary>
        public static float LFG;
        public static float HFG;
        public static bool Spy_Pause;
        public static bool File_Detail;
        public static bool DB;
        public static bool DBR;

        //COMMAND ACCESS
        public static int CommandAccessDataGridIndex;
        //watchdog timer
        public static int[] OCP_Duty = new int[64];
        /// <summary>
        /// Unlike the per-device arrays, this one is [4,1441]: four rows of 1,441 columns, indices
        /// 0 to 1440, 5,764 floats in all.
        /// </summary>
        public static float[,] Freq_Switch = new float[4, 1441];
        /// <summary>
        /// Five rows per device slot.
        /// </summary>
        public static float[,] Freq_Val = new float[5,64];

        //New Timing Optimization
        //1/4 cycle
        public static float[,] OUTA_T = new float[2,64];
        /// <summary>
        /// Each output timing array in this group is [2,64], two floats per slot, and the _X arrays
        /// below use the same shape.
        /// </summary>
        public static float[,] OUTB_T = new float[2,64];
        public static float[,] OUTC_T = new float[2,64];
        public static float[,] OUTD_T = new float[2,64];
        public static float[,] SR1_T = new float[2,64];
        public static float[,] SR2_T = new float[2,64];
        public static float[,] SR1L_T = new float[2,64];
        public static float[,] SR2L_T = new float[2,64];
        public static float[,] OUTAUX_T = new float[2,64];
        //X region
        public static float[,] OUTA_X = new float[2,64];
        public static float[,] OUTB_X = new float[2,64];
        public static float[,] OUTC_X = new float[2,64];
        public static float[,] OUTD_X = new float[2,64];
        public static float[,] SR1_X = new float[2,64];
        public static float[,] SR2_X = new float[2,64];
        public static float[,] SR1L_X = new float[2,64];
        public static float[,] SR2L_X = new float[2,64];
        public static float[,] OUTAUX_X = new float[2,64];
        //Multiple transitional region timings
        public static float[,] ModH = new float[3,64];
        /// <summary>
        /// ModH and ModL keep three floats per slot, while ModE, ModS, ModEL and ModSL keep
        /// fourteen bools per slot.
        /// </summary>
        public static float[,] ModL = new float[3,64];
        public static bool[,] ModE = new bool[14,64];
        public static bool[,] ModS = new bool[14,64];
        public static bool[,] ModEL = new bool[14,64];
        public static bool[,] ModSL = new bool[14,64];
        
        /// <summary>
        /// 12 × 2 × 64 = 1,536 ints. The first index picks one of 12 entries, the second one of two
        /// values, and the last the device slot.
        /// </summary>
        public static int[,,] DT = new int[12,2,64];
        /// <summary>
        /// Seven bool rows per device slot.
        /// </summary>
        public static bool[,] PWMD = new bool[7,64];
        public static int[] DTThresh = new int[64];
        public static int[] DTUpdate = new int[64];
        public static int[] AvgT = new int[64];
        public static int[] ADT_ref = new int[64];
        public static bool[] PulseSkip = new bool[64];
        public static bool[] RegAux = new bool[64];

        /// <summary>
        /// These eight arrays keep one float per device slot.
        /// </summary>
        public static float[] MH = new float[64];
        public static float[] ML = new float[64];
        public static float[] MHT = new float[64];
        public static float[] MLT = new float[64];
        public static float[] MHX = new float[64];
        public static float[] MLX = new float[64];
        public static float[] MHXT = new float[64];
        public static float[] MLXT = new float[64];
        /// <summary>
        /// Two rows per device slot.
        /// </summary>
        public static float[,] VSBT = new float[2,64];

        /// <summary>
        /// The _M arrays are [4,64], and the _M1 arrays further down share this shape, so they can
        /// be matched index for index.
        /// </summary>
        public static float[,] OUTA_M = new float[4,64];
        public static float[,] OUTB_M = new float[4,64];
        public static float[,] OUTC_M = new float[4,64];
        public static float[,] OUTD_M = new float[4,64];
        public static float[,] SR1_M = new float[4,64];
        public static float[,] SR2_M = new float[4,64];
        public static float[,] SR1L_M = new float[4,64];
        public static float[,] SR2L_M = new float[4,64];
        public static float[,] OUTAUX_M = new float[4,64];

        /// <summary>
        /// One value per device slot; the bool arrays start false.
        /// </summary>
        public static int[] SR_Delay = new int[64];
        public static bool[] PulseSkipZ = new bool[64];
        public static int[] PS_ON_Time = new int[64];
        public static bool[] EOC_shutdown = new bool[64];
        public static bool[] PulseSkip_SS = new bool[64];
        public static bool[] PULSE_KILL = new bool[64];
        public static bool[] SR_trans = new bool[64];
        public static bool[] Fast_Phase_In = new bool[64];

        /// <summary>
        /// Kept as uint, one per device slot.
        /// </summary>
        public static uint[] Snubber_select = new uint[64];

        public static float[,] OUTA_M1 = new float[4,64];
        public static float[,] OUTB_M1 = new float[4,64];
        public static float[,] OUTC_M1 = new float[4,64];
        public static float[,] OUTD_M1 = new float[4,64];
        public static float[,] SR1_M1 = new float[4,64];
        public static float[,] SR2_M1 = new float[4,64];
        public static float[,] SR1L_M1 = new float[4,64];
        public static float[,] SR2L_M1 = new float[4,64];
        public static float[,] OUTAUX_M1 = new float[4,64];

        /// <summary>
        /// The _TY arrays hold ints in a [2,64] shape, like the float _T arrays above.
        /// </summary>
        public static int[,] OUTA_TY = new int[2,64];
        public static int[,] OUTB_TY = new int[2,64];
        public static int[,] OUTC_TY = new int[2,64];
        public static int[,] OUTD_TY = new int[2,64];
        public static int[,] SR1_TY = new int[2,64];
        public static int[,] SR2_TY = new int[2,64];
        public static int[,] SR1L_TY = new int[2,64];
        public static int[,] SR2L_TY = new int[2,64];
        public static int[,] OUTAUX_TY = new int[2,64];
        public static int[,] VSBM = new int[2,64];
        public static bool[,] VSBE = new bool[12,64];      //3/26/15 updated to 12
        /// <summary>
        /// Twelve bool rows per slot, matching VSBE.
        /// </summary>
        public static bool[,] VSBS = new bool[12,64];

        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] SR_PhaseSpeed = new int[64];
        public static int[] SR_Phase = new int[64];

        public static int[] DUpdate = new int[64];
        /// <summary>
        /// 14 × 2 × 64 = 1,792 ints: two more entries in the first dimension than DT.
        /// </summary>
        public static int[,,] ADT = new int[14,2,64];
        public static int[] ADS = new int[64];
        public static int[] Sy_E = new int[64];
        public static int[] Sy_J = new int[64];
        public static int[] Sy_R = new int[64];
        public static int[] DBE = new int[64];
        public static int[] DBES = new int[64];
        public static int[] DBG = new int[64];
        public static int[] Duty_bal_ES = new int[64];

        /// <summary>
        /// One bool per device slot, false at start.
        /// </summary>
        public static bool[] Res_Mode = new bool[64];
        /// <summary>
        /// Each Res_PWM array is [2,6,64], 768 floats.
        /// </summary>
        public static float[,,] Res_PWM_T = new float[2,6,64];
        public static float[,,] Res_PWM_D = new float[2,6,64];
        public static float[,,] Res_PWM_X = new float[2,6,64];

        /// <summary>
        /// The maximum and minimum frequencies each pair a float value with an int register, one
        /// per slot.
        /// </summary>
        public static float[] MXFreq_Val = new float[64];
        public static int[] MXFreq_Reg = new int[64];
        public static float[] MNFreq_Val = new float[64];
        public static int[] MNFreq_Reg = new int[64];
        /// <summary>
        /// Three rows per device slot.
        /// </summary>
        public static int[,] Burst_Mode = new int[3,64];
        /// <summary>
        /// From here through SRXR, almost every setting is a single value per device slot. The
        /// exceptions are CS2_Nom, LLMD and AUTOLPFCMB.
        /// </summary>
        public static bool[] CS1_F_Bypass =new bool[64];
        public static int[] CS1_F_Blanking =new int[64];
        public static int[] CS1_F_Debounce =new int[64];
        public static int[] CS1_F_Timeout =new int[64];
        public static int[] CS1Trim =new int[64];
        public static int[] CS1_A_OCP =new int[64];
        public static bool[] VSB_Enable =new bool[64];
        public static int[] VSB_Blanking =new int[64];
        public static int[] VSB_Gain =new int[64];
        public static int[] VSB_Edge =new int[64];
        public static bool[] VSB2_Enable =new bool[64];
        public static int[] Flagin_Pol =new int[64];
        public static int[] ACSNSTrim =new int[64];
        public static int[] FF_Gain =new int[64];
        public static int[] FF_Enable =new int[64];
        public static int[] Load_Line_Val =new int[64];
        public static int[] Load_Line_SR =new int[64];
        public static int[] Load_Line_E =new int[64];
        /// <summary>
        /// Two rows per device slot.
        /// </summary>
        public static int[,] CS2_Nom = new int[2,64];
        public static int[] CS2_O_Trim = new int[64];
        public static int[] CS2_DO_Trim = new int[64];
        public static int[] CS2_G_Trim = new int[64];
        public static int[] CS2_A_OCP = new int[64];
        public static int[] CS2_A_Debounce = new int[64];
        public static int[] LLM =new int[64];
        public static int[] DLLM =new int[64];
        public static int[] LLMS =new int[64];
        public static int[] LLMH =new int[64];
        public static int[] LLD =new int[64];
        /// <summary>
        /// Six rows per device slot.
        /// </summary>
        public static int[,] LLMD = new int[6,64];
        public static int[] Constant_Current_E =new int[64];
        public static int[] Constant_Current_A =new int[64];
        public static int[] FOC_Timeout =new int[64];
        public static int[] UCB =new int[64];
        public static int[] Diode_Emu_E =new int[64];
        public static int[] SR_Toggle =new int[64];
        public static int[] CS2_Range =new int[64];
        public static int[] ORFET_A_Thresh =new int[64];
        public static int[] ORFET_F_Deb =new int[64];
        public static int[] ORFET_F_E =new int[64];
        public static int[] ORFET_F_Thresh =new int[64];
        public static int[] ORFET_E_Thresh =new int[64];
        public static int[] Gate_Pol =new int[64];
        public static int[] ORFET_G_E =new int[64];
        public static int[] ORFET_E_Deb =new int[64];
        public static int[] Share_Sense =new int[64];
        public static int[] Share_Type =new int[64];
        public static int[] Share_Gain =new int[64];
        public static int[] Share_MSD =new int[64];
        public static int[] Share_PS =new int[64];
        public static int[] PSON_Pol =new int[64];
        public static int[] PSON_SWS =new int[64];
        public static int[] PSON_Type =new int[64];
        public static int[] PSON_Delay =new int[64];
        public static int[] RTD_Trim =new int[64];
        public static int[] RTDO_Trim =new int[64];
        public static int[] RTDI_Trim =new int[64];
        public static int[] RTDI =new int[64];
        public static int[] OTP_Thresh =new int[64];
        public static int[] SSRR =new int[64];
        public static int[] SSTRR =new int[64];
        public static int[] SSFS =new int[64];
        public static int[] SRSSE =new int[64];
        public static int[] SRSSA =new int[64];
        public static int[] PGD =new int[64];
        public static int[] PGN =new int[64];
        public static int[] LLPFG =new int[64];
        public static int[] CCMSS =new int[64];
        public static int[] AUTOLPF =new int[64];

        /// <summary>
        /// Two rows per device slot.
        /// </summary>
        public static int[,] AUTOLPFCMB = new int[2,64];
        public static int[] TS =new int[64];
        public static int[] HFADC =new int[64];
        public static int[] FSSF =new int[64];
        public static int[] VSB =new int[64];
        public static int[] FFSS =new int[64];
        public static int[] SRXR =new int[64];

        /// <summary>
        /// channelsMeasurement and channelsScale hold ints, while channelsOffset holds strings that
        /// stay null until assigned; all three are [5,64].
        /// </summary>
        public static int[,] channelsMeasurement = new int[5,64];
        public static string[,] channelsOffset = new string[5,64];
        public static int[,] channelsScale = new int[5,64];

        /// <summary>
        /// One string, null until assigned.
        /// </summary>
        public static string temp_1;

        //Variables for spy_main
        public static int Temp_id;     //Temporary ID
        /// <summary>
        /// The explicit 0 matches the default.
        /// </summary>
        public static int Temp_reg_pointer = 0;
        /// <summary>
        /// null until assigned; Temp_id and the bit and data ints around it start at 0.
        /// </summary>
        public static string Temp_rw;
        public static int Temp_high_bit;
        public static int Temp_low_bit;
        public static int Temp_data;
        public static int Attempts;
        /// <summary>
        /// These spy flags start false and are program-wide.
        /// </summary>
        public static bool IsSpyOpen = false;
        public static bool IsSpy_Read = false;
        public static bool IsSpy_Write = false;
        public static bool Other_Window = false;
        public static string store;                                                     // Temporary storage of string data
        /// <summary>
        /// One string, null until assigned.
        /// </summary>
        public static string form_focus_label;

        //Simple Mode Variables
        public static int[,,] EEPROM_GUI_Val = new int[512, 14, 64];						// Information for EEPROM GUI fields
        /// <summary>
        /// EEPROM_GUI_Val and EEPROM_GUI_Pri each have 512 × 14 × 64 = 458,752 cells. The int array
        /// takes about 1.75 MiB and the bool array, one byte per element, about 448 KiB; both are
        /// allocated once, when the class is initialized.
        /// </summary>
        public static bool[,,] EEPROM_GUI_Pri = new bool[512, 14, 64];						// Priority of information for EEPROM GUI fields
        /// <summary>
        /// In decimal, 0x3E is 62 and 0x55 is 85. Both are const.
        /// </summary>
        public const int Dev_Reg = 0x3E;													// Device change register
        public const int Dev_Reg_Val = 0x55;												// Device change register value

        //Ardvk_Main
        public static string[] EEPROM_Password = new string[64];						// Password for EEPROM password, if enabled
        /// <summary>
        /// One string, null until assigned.
        /// </summary>
        public static string dev_name;

        /// <summary>
        /// Two entries only, not kept per device.
        /// </summary>
        public static int[] ADC_trim_FPGA = new int[2];                                   // Pull current ADC trim from register on open, not editable by user

        /// <summary>
        /// The four Sync arrays keep one int per device slot.
        /// </summary>
        public static int[] Sync_E = new int[64];
        public static int[] Sync_J = new int[64];
        public static int[] Sync_5 = new int[64];
        public static int[] Sync_P = new int[64];

        /// <summary>
        /// One int per slot. It is a separate array from the uint write_protect further down.
        /// </summary>
        public static int[] W_Protect = new int[64];
        /// <summary>
        /// Independent of Simulation_Mode; each holds its own value.
        /// </summary>
        public static bool simulation_mode_check = false;
        /// <summary>
        /// The fault arrays from VOUT_OV_F through ISHARE_F are all [4,64]: four ints per device
        /// slot.
        /// </summary>
        public static int[,] VOUT_OV_F = new int[4,64];
        public static int[,] VOUT_OV_FAST_F = new int[4,64];
        public static int[,] VOUT_UV_F = new int[4,64];
        public static int[,] IOUT_OC_UV_F = new int[4,64];
        public static int[,] VIN_OV_F = new int[4,64];
        public static int[,] VIN_UV_F = new int[4,64];
        public static int[,] OT_F = new int[4,64];
        public static int[,] TON_MAX_F = new int[4,64];
        public static int[,] POUT_OP_F = new int[4,64];
        public static int[,] GPIO1_F = new int[4,64];
        public static int[,] GPIO2_F = new int[4,64];
        public static int[,] GPIO3_F = new int[4,64];
        public static int[,] GPIO4_F = new int[4,64];
        public static int[,] IOUT_OC_F = new int[4,64];
        public static int[,] IOUT_OC_FAST_F = new int[4,64];
        public static int[,] IOUT_UC_F = new int[4,64];
        public static int[,] IOUT_UC_FAST_F = new int[4,64];
        public static int[,] IIN_OC_F = new int[4,64];
        public static int[,] IIN_OC_FAST_F = new int[4,64];
        public static int[,] ISHARE_F = new int[4,64];
        /// <summary>
        /// I_Time_Unit and VO_Time_Unit keep two rows per slot.
        /// </summary>
        public static int[,] I_Time_Unit = new int[2,64];
        public static int[,] VO_Time_Unit = new int[2,64];
        //5/5/15
        public static int[] Watchdog_Timer = new int[64];


        /// <summary>
        /// Six rows per device slot.
        /// </summary>
        public static int[,] PWM_Mask = new int[6,64];

        /// <summary>
        /// Three rows per device slot.
        /// </summary>
        public static int[,] SS_Setting = new int[3,64];

        //Refresh Frequency Reg values when enter frequency changes 
        public static int[] const_current_reg_check = new int[64];

        //LEB Blanking per state variables//
        public static int[,] Blank_SStr = new int[16,64];
        /// <summary>
        /// Blank_SStr above has 16 rows per slot; these soft-start settings keep one int per slot.
        /// </summary>
        public static int[] TONRISE = new int[64];
        public static int[] SSr_Precharge = new int[64];
        public static int[] SSr_DisLLFilter = new int[64];
        public static int[] SSr_ForceSSFilter = new int[64];
        public static int[] SSr_SRPhaseSpeed = new int[64];
        public static int[] SSr_DisVSB = new int[64];
        public static int[] SSr_DisFF = new int[64];
        public static int[] SSr_BSR = new int[64];
        public static int[] TONDELAY = new int[64];
        public static int[] TONMAX_FAULT = new int[64];

        /// <summary>
        /// Sixteen rows per slot, mirroring Blank_SStr.
        /// </summary>
        public static int[,] Blank_SStp = new int[16,64];
        public static int[] TOFFFALL = new int[64];
        public static int[] SSt_VoltOther = new int[64];
        public static int[] SSt_Current = new int[64];
        public static int[] SSt_SR = new int[64];
        public static int[] TOFFNDELAY = new int[64];
        public static int[] TOFFMAX_FAULT = new int[64];
        /// <summary>
        /// 33 × 16 × 64 = 33,792 string references, all null until assigned. The first dimension of
        /// 33 matches the length of the test outer array and of the command mask arrays.
        /// </summary>
        public static string[,,] block = new string[33,16,64];

        /// <summary>
        /// 20 × 16 × 64 = 20,480 ints. The first dimension matches Fault_Flags, and the middle 16
        /// matches the first dimension of bb_status_word.
        /// </summary>
        public static int[,,] bb_fault_flags = new int[20,16,64];
        /// <summary>
        /// 28 × 16 × 64 = 28,672 ints. The first dimension matches Flags and Flags_Name.
        /// </summary>
        public static int[,,] bb_flags = new int[28,16,64];
        public static string[,] bb_status_word = new string[16,64];
        /// <summary>
        /// bb_rec and max_bb_rec keep one int per slot, starting at 0.
        /// </summary>
        public static int[] bb_rec = new int[64];
        public static int[] max_bb_rec = new int[64];



        //OT fault limit and warning limit
        public static float[,] OT_FAULT_LIMIT = new float[3, 64];
        /// <summary>
        /// Three rows per device slot, like OT_FAULT_LIMIT.
        /// </summary>
        public static float[,] OT_WARN_LIMIT = new float[3, 64];

        //Temperature source declaration
        public static int[] Level_Shift_Temp = new int[64];
        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] Current_Source_Temp = new int[64];

        //Reverse temp variables for RI mode view, (0) 125 for default and (1) for -40C
        public static int[,] Low_temp_thres = new int[2, 64];
        /// <summary>
        /// One int per slot; Temp_hyst, like Low_temp_thres, keeps two rows.
        /// </summary>
        public static int[] Rev_diode_temp = new int[64];
        public static int[,] Temp_hyst = new int[2, 64];

        //power supply 90 temp sensing
        public static int[] DOSA_Enable = new int[64];
        /// <summary>
        /// These temperature sensing settings keep one int per device slot.
        /// </summary>
        public static int[] Temp_Sensing_Point = new int[64];
        public static int[] Temp_Sense_Aveg = new int[64];
        public static int[] Temp_Sense_Res = new int[64];

        //multiple interleave order
        public static int[] Interleave_Order = new int[64];

        //for group id declarations
        public static int[] Group_ID = new int[64];
        /// <summary>
        /// One int per device slot.
        /// </summary>
        public static int[] No_in_group = new int[64];

        //command access page PMbus
        public static bool[] lock_all_check_PMBus = new bool[64];
        /// <summary>
        /// One bool per device slot, false at start.
        /// </summary>
        public static bool[] lock_all_check_Ext = new bool[64];

        /// <summary>
        /// Each status array is 256 × 64 = 16,384 ints, with the command index first and the slot
        /// second.
        /// </summary>
        public static int[,] ext_cmd_status = new int[256, 64];
        public static int[,] pmbus_cmd_status = new int[256, 64];
        /// <summary>
        /// Jagged: the outer 64 slots exist, but each inner array is null until assigned. Reading
        /// pmb_cmd_reg[id][n] before that throws a NullReferenceException.
        /// </summary>
        public static byte[][] pmb_cmd_reg = new byte[64][];
        /// <summary>
        /// Same jagged layout as pmb_cmd_reg, with inner arrays null until assigned.
        /// </summary>
        public static byte[][] ext_cmd_reg = new byte[64][];
        public static bool[] keycodeunlock = new bool[64];
        /// <summary>
        /// Four bytes, the same length as defaut_RALDAREN_keycode.
        /// </summary>
        public static byte[] MFG_keycode = new byte[] { 0x00, 0x00, 0x00, 0x00 };  // For keycode that unlockes all commands
        /// <summary>
        /// Thirty-three bytes of 255 (0xFF) each, so every one of the 33 × 8 = 264 bits is set.
        /// ext_cmd_mask_unlock_all has identical contents but is a separate array, so writing to
        /// one leaves the other unchanged.
        /// </summary>
        public static byte[] cmd_mask_unlock_all = new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 };
        public static byte[] ext_cmd_mask_unlock_all = new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 };
        /// <summary>
        /// Four bytes, each 0xFF.
        /// </summary>
        public static byte[] defaut_RALDAREN_keycode = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
        /// <summary>
        /// One bool per device slot, false at start.
        /// </summary>
        public static bool[] masking_check = new bool[64];
        public static bool[] keycode_entered = new bool[64];
        /// <summary>
        /// Jagged: each of the 64 inner byte arrays stays null until assigned.
        /// </summary>
        public static byte[][] user_keycode = new byte[64][];
        /// <summary>
        /// Kept as uint, one per device slot.
        /// </summary>
        public static uint[] write_protect = new uint[64];

        //Extern_Main
        public static string[,] checksum_block = new string[4 , 3];

        /// <summary>
        /// One int per device slot, 0 until assigned.
        /// </summary>
        public static int[] Slave_address = new int[64];

        //Mainform.vb
        public static object ADT_enabled = new bool();
        //---------------------------------





        #pragma warning disable IDE1006 // Naming Styles
        public static byte[][] test = new byte[33][];                                   // test
        #pragma warning restore IDE1006 // Naming Styles
        //---------------------------------

        #pragma warning disable IDE1006 // Naming Styles
        public static sdpApi1.SdpBase[] sdp = new sdpApi1.SdpBase[64];                  // SdpBase objects for master controller
        #pragma warning restore IDE1006 // Naming Styles
        //---------------------------------

        #pragma warning disable IDE1006 // Naming Styles
        public static sdpApi1.SdpConnector[] idConnector = new sdpApi1.SdpConnector[64];// SdpConnector objects for downstream controllers
        #pragma warning restore IDE1006 // Naming Styles
        //---------------------------------


        public static bool first_dev_scan = true;
        /// <summary>
        /// One bool per device slot, all false at start.
        /// </summary>
        public static bool[] open_topology = new bool[64];//save topology choice in mainform
        /// <summary>
        /// Starts false, while first_dev_scan above starts true.
        /// </summary>
        public static bool first_simulation = false;


        public static bool gui_load = false;
        /// <summary>
        /// wizard_open starts true, while gui_load and open_filter_wiz start false.
        /// </summary>
        public static bool wizard_open = true;
        public static bool open_filter_wiz = false;

    }
}
