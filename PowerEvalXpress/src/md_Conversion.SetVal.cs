/*
 * Turns a setting name into the register transfers that send one device slot's stored settings to
 * the controller. While a tab is loaded and no apply is requested, it instead records the name and
 * sets the ApplyChangeBG and EEPROMBtnBG brushes to red. On the write path each case loads the
 * value for slot id from the md_Declarations arrays. It encodes that value by scaling, rounding,
 * two's complement or exponent and mantissa packing through the md_Conversion helpers, then hands
 * it to md_Aardvark_RALDAREN.I2C in the shared variable x. Many cases write one bit field of a
 * register whose other fields come from other cases. Filter and the output-voltage cases read the
 * device first and store what they read or derive back into md_Declarations, and names reach the
 * deeper nested switches only when the shallower ones find no match.
 */
using Avalonia.Media;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace Power_EvalXpress
{
public partial class md_Conversion
{

    /// <summary>
    /// Either queues a setting change or pushes it to the controller. The string names the setting
    /// and id selects the device slot used to index every md_Declarations array. When a tab is
    /// loaded and isToChange is false, nothing goes over the bus: the name is recorded as pending
    /// and false is returned. Otherwise the matching case encodes the stored value and writes it.
    /// The return value is the result of the last transfer in the case, so an earlier failed write
    /// in the same case is not reflected. It is false when the name matches no case.
    /// </summary>
    public static bool Set_Val(string Cntrl_Indi, int id, bool isToChange = false)
    {
        // A starts false and is assigned only inside a matched case. A name that reaches no case
        // therefore returns false without any bus traffic, the same value the queued path returns.
        bool A = false;
        // x is the one value buffer passed by ref to every transfer. Reads fill it and writes take
        // it, so each case loads x right before each call. It starts at 0, and that 0 is what
        // Factory sends and what the accumulating loops in PGOOD1 IP, PGOOD2 IP and Disable F add
        // to. fVal holds an encoded value while x is being reused for a second operand.
        int x = 0, fVal = 0;
        // n holds either a multiplier or a single 0/1 flag. It is the gain factor in Filter and
        // one flag bit inside the packing loops of PWMD, LLMD and Disable F.
        int n;
        // f is only used by the ModE and ModS loops, where it is the offset from 65037 and also
        // the row index into ModE, ModS, ModEL and ModSL.
        int f;
        // h is the loop counter for every bit-packing loop. It also serves as the register offset
        // in DT and the entry index in VS Enable and GPIO_IO_Pol.
        int h;
        // y has one slot per edge register written by VSB Edge. After the extraction loop each
        // slot holds 0 or 1, one bit of the selected pattern.
        int[] y = new int[4];
        // Only indices 0..7 of z are ever filled. GPIO_IO_Pol and each SMBALERT group build one
        // byte here, with z[i] weighted by 2^i when summed.
        int[] z = new int[16];
        // This branch runs only while a tab is loaded. Writes then wait until an apply step calls
        // again with isToChange set.
        if (isToChange == false && md_Declarations.isTabLoaded == true)
        {
            // The cast assumes the first window's product instance is the ADP1055 root view model;
            // any other type makes root null here.
            var root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            // Names are added without a duplicate check, so changing the same setting twice adds
            // it twice.
            root.ChangedRegisterValue.Add(Cntrl_Indi);
            // Red backgrounds flag that there are pending changes not yet applied or stored.
            root.ApplyChangeBG = new SolidColorBrush(Colors.Red, 1.0);
            root.EEPROMBtnBG = new SolidColorBrush(Colors.Red, 1.0);
            // A false result here does not mean a failed transfer. Callers cannot tell a queued
            // change from a failed write by the return value alone.
            return false;
        }
        else
        {
            // A null name is treated as an empty string, which matches no case and falls through
            // every nested default.
            switch (Cntrl_Indi ?? "")
            {
                case "FPGA Test Mode":
                    {
                        // The two-step write to register 240, the fixed code followed by a mode
                        // value, is repeated by every test-mode case. Keep the order.
                        x = 4181; // unlock
                        // Register 240 is written as a full 16-bit field, 15..0. Most other writes
                        // here target a byte or only a few bits.
                        A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x);
                        x = 1; // regs
                        A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x);
                        break;
                    }

                // Writes a fixed 0 to the low byte of 65108 without consulting any stored value,
                // so every call gives that byte the same content.
                case "Load_line_imp_2_0":
                    {
                        x = 0;
                        A = md_Aardvark_RALDAREN.I2C(id, 65108, "W", 7, 0, ref x);
                        break;
                    }

                case "Filter":
                    {
                        // The current register is read back first so that the user-facing fields
                        // match the device before the filter values are derived. Bits 10..0 hold
                        // the mantissa and bits 15..11 a 5-bit exponent, converted here from two's
                        // complement.
                        A = md_Aardvark_RALDAREN.I2C(id, 51, "R", 10, 0, ref x) ;
                        md_Declarations.Freq_Val[3, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 51, "R", 15, 11, ref x) ;
                        md_Declarations.Freq_Val[2, id] = md_Conversion.Compliment("G", x, 5);
                        A = md_Aardvark_RALDAREN.I2C(id, 51, "R", 15, 0, ref x);
                        // The refreshed Freq_Val entries seed exponent and mantissa. These are
                        // passed by ref to Men_Exp_Val together with the full word just read into
                        // x.
                        int exponent = (int)Math.Round((double)md_Declarations.Freq_Val[2, id]);
                        int mantissa = (int)Math.Round((double)md_Declarations.Freq_Val[3, id]);
                        // Both halves are taken again from the full 16-bit word, so the values
                        // stored from the split reads above are overwritten.
                        md_Conversion.Men_Exp_Val(x, ref exponent, ref mantissa);
                        // Writing the by-ref results back keeps Freq_Val as the source that
                        // SwitchFreq later packs into register 51. The split here and the packing
                        // there must therefore agree on the field layout.
                        md_Declarations.Freq_Val[2, id] = exponent;
                        md_Declarations.Freq_Val[3, id] = mantissa;
                        // The low-frequency gains are doubled when DUpdate is 1 and written as-is
                        // otherwise.
                        n =(int)System.Math.Round((double)(md_Declarations.DUpdate[id] == 1 ? 2 : 1));
                        // The frequency conversion must run after Freq_Val is refreshed, because
                        // the pole, zero and gain arrays written below come from it.
                        md_Conversion.Freq_Conversion( id);
                        // Frequencies are scaled by 256 before rounding. For example, 1.5 becomes
                        // 384.
                        x = (int)Math.Round((double)(md_Declarations.Bu_ZeroFreq[0, id] * 256f)) ;
                        // The three filter sets each use four consecutive registers starting at
                        // 65025, 65029 and 65033, in the order LF gain, zero, pole, HF gain. The
                        // writes below go zeros first, then poles, LF gains and HF gains across
                        // the three sets. For example, a zero of 0.25 becomes 64.
                        A = md_Aardvark_RALDAREN.I2C(id, 65026, "W", 7, 0, ref x)  ;
                        x = (int)Math.Round((double)(md_Declarations.Bu_ZeroFreq[1, id] * 256f)) ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65030, "W", 7, 0, ref x)  ;
                        x = (int)Math.Round((double)(md_Declarations.Bu_ZeroFreq[2, id] * 256f)) ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65034, "W", 7, 0, ref x)  ;
                        // Poles take the same ×256 scaling as zeros and land one register above
                        // their zero. For example, a pole of 0.5 is written to 65027 as 128.
                        x = (int)Math.Round((double)(md_Declarations.Au_PoleFreq[0, id] * 256f))  ;
                        A =md_Aardvark_RALDAREN.I2C(id, 65027, "W", 7, 0, ref x);
                        x = (int)Math.Round((double)(md_Declarations.Au_PoleFreq[1, id] * 256f)) ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65031, "W", 7, 0, ref x);
                        x = (int)Math.Round((double)(md_Declarations.Au_PoleFreq[2, id] * 256f));
                        A = md_Aardvark_RALDAREN.I2C(id, 65035, "W", 7, 0, ref x) ;
                        // With n equal to 2, a stored gain of 3 is written as 6. With n equal to 1
                        // it stays 3. Rounding happens after the multiply.
                        x = (int)Math.Round((double)(md_Declarations.Du_LFGain[0, id] * n));
                        A = md_Aardvark_RALDAREN.I2C(id, 65025, "W", 7, 0, ref x) ;
                        x = (int)Math.Round((double)(md_Declarations.Du_LFGain[1, id] * n));
                        A = md_Aardvark_RALDAREN.I2C(id, 65029, "W", 7, 0, ref x) ;
                        x = (int)Math.Round((double)(md_Declarations.Du_LFGain[2, id] * n));
                        A = md_Aardvark_RALDAREN.I2C(id, 65033, "W", 7, 0, ref x) ;
                        // High-frequency gains are not multiplied by n; they are only rounded.
                        // Math.Round rounds halves to even, so 2.5 is written as 2 and 3.5 as 4.
                        x =(int)Math.Round((double)md_Declarations.Cu_HFGain[0, id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65028, "W", 7, 0, ref x);
                        x = (int)Math.Round((double)md_Declarations.Cu_HFGain[1, id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65032, "W", 7, 0, ref x) ;
                        x = (int)Math.Round((double)md_Declarations.Cu_HFGain[2, id]);
                        A =md_Aardvark_RALDAREN.I2C(id, 65036, "W", 7, 0, ref x);
                        // E_Type takes bit 7 of 65122 alone. The lower bits of that register come
                        // from the Temp Sensing Point, Temp_hyst and Low_temp_thres cases.
                        x = md_Declarations.E_Type[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65122, "W", 7, 7, ref x) ;
                        // Only Eu_Freq entries 0 and 2 are sent, to 65120 and 65121. Entry 1 is
                        // not written by this case. Both use the same ×256 scaling as the zeros
                        // and poles.
                        x = (int)Math.Round((double)(md_Declarations.Eu_Freq[0, id] * 256f)) ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65120, "W", 7, 0, ref x) ;
                        x = (int)Math.Round((double)(md_Declarations.Eu_Freq[2, id] * 256f)) ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65121, "W", 7, 0, ref x) ;
                        break;
                    }

                case "LF Gain":
                    {
                        // Register 65065 is shared by four single-bit cases: Double NL Gain at bit
                        // 0, this one at bit 1, FF Enable at bit 2 and SSr_FF at bit 3. Each case
                        // rewrites only its own bit.
                        x = md_Declarations.LF_Gain[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65065, "W", 1, 1, ref x);
                        break;
                    }

                case "FTS":
                    {
                        // FTS fills bits 1..0 and FTE fills bit 2 of the same register, 65098, in
                        // two transfers. Bits 5..3 of 65098 belong to HFADC, bit 6 to the
                        // overshoot speed and bit 7 to the overshoot disable value.
                        x = md_Declarations.FTS[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65098, "W", 1, 0, ref x) ;
                        x = md_Declarations.FTE[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65098, "W", 2, 2, ref x);
                        break;
                    }

                case "NL Gain":
                    {
                        // The four NL_Gain entries are two-bit fields packed from high to low.
                        // Entry 0 goes to bits 7..6 and entry 3 to bits 1..0, so the four writes
                        // together cover all of 65118. Each entry must be 0..3 to fit.
                        x = md_Declarations.NL_Gain[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65118, "W", 7, 6, ref x) ;
                        x = md_Declarations.NL_Gain[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65118, "W", 5, 4, ref x);
                        x = md_Declarations.NL_Gain[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65118, "W", 3, 2, ref x);
                        x = md_Declarations.NL_Gain[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65118, "W", 1, 0, ref x);
                        break;
                    }

                case "Double NL Gain":
                    {
                        x = md_Declarations.Double_NLGain[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65065, "W", 0, 0, ref x);
                        break;
                    }

                case "SwitchFreq":
                    {
                        // The exponent row of Freq_Val is converted to a five-bit two's-complement
                        // field first. For example, an exponent of −2 becomes 30.
                        x =(int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.Freq_Val[2, id], 5));
                        // The packed word goes to register 51, the register Filter reads. In that
                        // layout, exponent field 30 with mantissa 400 is the word 30 × 2048 + 400
                        // = 61840.
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(x,(int)Math.Round((double)md_Declarations.Freq_Val[3, id])));
                        A = md_Aardvark_RALDAREN.I2C(id, 51, "W", 15, 0, ref x);
                        break;
                    }

                case "Full Bridge":
                    {
                        // The boolean is written as 1 or 0 into bit 7 only.
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.Full_Bridge[id], 1, 0));
                        // Bit 7 of 65107 sits above ModH, which owns bits 6..0. Together the two
                        // cases define the whole byte.
                        A = md_Aardvark_RALDAREN.I2C(id, 65107, "W", 7, 7, ref x) ;
                        break;
                    }

                case "OUTA_R":
                    {
                        // Edge times are stored in the user's units and written as value×1000/5.
                        // For example, 12.5 becomes 2500, placed in bits 15..4 so the low nibble
                        // of the register keeps its other fields.
                        fVal =(int)Math.Round((double)(md_Declarations.OUTA_T[0, id] * 1000.0f / 5.0f));
                        x = fVal;
                        // Registers 65037 through 65052 hold one edge each, rise then fall, for
                        // OUTA, OUTB, OUTC, OUTD, SR1, SR2, SR1L and SR2L in that order. ModE,
                        // ModS and VSB Edge later write the lower bits of these same registers.
                        A = md_Aardvark_RALDAREN.I2C(id, 65037, "W", 15, 4, ref x);
                        break;
                    }

                case "OUTA_F":
                    {
                        // The 12-bit field 15..4 holds 0..4095. With the ×200 scaling, stored
                        // times up to 20.475 fit, and 20.475 gives exactly 4095.
                        fVal = (int)Math.Round((double)(md_Declarations.OUTA_T[1, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65038, "W", 15, 4, ref x) ;
                        break;
                    }

                case "OUTB_R":
                    {
                        // OUTB uses 65039 and 65040, the same layout as OUTA. For example, a
                        // stored 0.1 gives 20.
                        fVal =(int)Math.Round((double)(md_Declarations.OUTB_T[0, id] * 1000.0f / 5.0f));
                        x = fVal;
                        A = md_Aardvark_RALDAREN.I2C(id, 65039, "W", 15, 4, ref x);
                        break;
                    }

                case "OUTB_F":
                    {
                        // The fall edge reads index 1 of the same array that the rise case reads
                        // at index 0. A stored 0.05 gives 10.
                        fVal =(int)Math.Round((double)(md_Declarations.OUTB_T[1, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65040, "W", 15, 4, ref x) ;
                        break;
                    }

                case "OUTC_R":
                    {
                        // OUTC rise goes to 65041. Bit 0 of this register also receives one bit of
                        // the VSB Edge pattern, and this write leaves it alone because it covers
                        // bits 15..4 only.
                        fVal =(int)Math.Round((double)(md_Declarations.OUTC_T[0, id] * 1000.0f / 5.0f));
                        x = fVal;
                        A = md_Aardvark_RALDAREN.I2C(id, 65041, "W", 15, 4, ref x);
                        break;
                    }

                case "OUTC_F":
                    {
                        // OUTC fall goes to 65042, the register the ModE and ModS loops reach at f
                        // equal to 5. A stored 1 gives 200.
                        fVal = (int)Math.Round((double)(md_Declarations.OUTC_T[1, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65042, "W", 15, 4, ref x) ;
                        break;
                    }

                case "OUTD_R":
                    {
                        // OUTD rise goes to 65043, the last of the four registers whose bit 0 VSB
                        // Edge fills. A stored 0.5 gives 100.
                        fVal =(int)Math.Round((double)(md_Declarations.OUTD_T[0, id] * 1000.0f / 5.0f));
                        x = fVal;
                        A = md_Aardvark_RALDAREN.I2C(id, 65043, "W", 15, 4, ref x);
                        break;
                    }

                case "OUTD_F":
                    {
                        // OUTD fall goes to 65044. SRXR writes bit 0 of the same register, which
                        // this 15..4 field write does not reach.
                        fVal =(int)Math.Round((double)(md_Declarations.OUTD_T[1, id] * 1000.0f / 5.0f));
                        x = fVal;
                        A = md_Aardvark_RALDAREN.I2C(id, 65044, "W", 15, 4, ref x);
                        break;
                    }

                case "SR1_R":
                    {
                        // SR1 rise goes to 65045. SR Soft Start Enable at bit 0 and SR Soft Start
                        // Always at bit 1 live in the same register and are written by their own
                        // cases.
                        fVal = (int)Math.Round((double)(md_Declarations.SR1_T[0, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65045, "W", 15, 4, ref x);
                        break;
                    }

                case "SR1_F":
                    {
                        // SR1 fall goes to 65046, with the same ×200 scaling. A stored 2.4 gives
                        // 480.
                        fVal = (int)Math.Round((double)(md_Declarations.SR1_T[1, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65046, "W", 15, 4, ref x) ;
                        break;
                    }

                case "SR2_R":
                    {
                        // SR2 rise and fall occupy 65047 and 65048. These are the last two
                        // registers that only the first ModE and ModS loop writes.
                        fVal =(int)Math.Round((double)(md_Declarations.SR2_T[0, id] * 1000.0f / 5.0f));
                        x = fVal;
                        A = md_Aardvark_RALDAREN.I2C(id, 65047, "W", 15, 4, ref x);
                        break;
                    }

                case "SR2_F":
                    {
                        fVal =(int)Math.Round((double)(md_Declarations.SR2_T[1, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65048, "W", 15, 4, ref x) ;
                        break;
                    }

                case "SR1L_R":
                    {
                        // SR1L and SR2L use 65049..65052. Bits 3 and 2 of these four registers are
                        // written from ModEL and ModSL rather than ModE and ModS.
                        fVal =(int)Math.Round((double)(md_Declarations.SR1L_T[0, id] * 1000.0f / 5.0f));
                        x = fVal;
                        A = md_Aardvark_RALDAREN.I2C(id, 65049, "W", 15, 4, ref x);
                        break;
                    }

                case "SR1L_F":
                    {
                        fVal =(int)Math.Round((double)(md_Declarations.SR1L_T[1, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65050, "W", 15, 4, ref x) ;
                        break;
                    }

                case "SR2L_R":
                    {
                        // SR2L rise goes to 65051 and fall to 65052, the top of the edge block.
                        fVal = (int)Math.Round((double)(md_Declarations.SR2L_T[0, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65051, "W", 15, 4, ref x);
                        break;
                    }

                case "SR2L_F":
                    {
                        fVal =(int)Math.Round((double)(md_Declarations.SR2L_T[1, id] * 1000.0f / 5.0f));
                        x = fVal ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65052, "W", 15, 4, ref x) ;

                        break;
                    }

                case "SR_PhaseSpeed":
                    {
                        // Four-bit field 7..4 of 65119, so values 0..15 fit. LLM occupies 3..1 and
                        // SSr_BSR bit 0 of the same register.
                        x = md_Declarations.SR_PhaseSpeed[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65119, "W", 7, 4, ref x) ;
                        break;
                    }

                case "SR_Phase":
                    {
                        // Bit 7 of 65100. LLMD packs into 6..1 and SSt_SR into bit 0 of the same
                        // register.
                        x = md_Declarations.SR_Phase[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65100, "W", 7, 7, ref x) ;
                        break;
                    }

                case "ModH":
                    {
                        // Only row 1 of ModH is sent. It fills the seven bits 6..0, values 0..127,
                        // below the Full Bridge bit.
                        x = (int)Math.Round((double)md_Declarations.ModH[1, id]) ;
                        A = md_Aardvark_RALDAREN.I2C(id, 65107, "W", 6, 0, ref x) ;
                        break;
                    }

                case "ModE":
                    {
                        // Bit 3 is set in each of the 12 edge registers starting at 65037. The
                        // second loop then rewrites 65049..65052 from ModEL[8..11], so those four
                        // take their value from ModEL rather than ModE.
                        for (f = 0; f <= 11; f++)
                        {
                            // f equal to 0 targets 65037 and f equal to 11 targets 65048. A true
                            // entry writes 1 and a false entry writes 0.
                            x = Conversions.ToInteger(Interaction.IIf(md_Declarations.ModE[f, id], 1, 0));
                            A = md_Aardvark_RALDAREN.I2C(id, 65037 + f, "W", 3, 3, ref x) ;
                        }

                        for (f = 0; f <= 3; f++)
                        {
                            x = Conversions.ToInteger(Interaction.IIf(md_Declarations.ModEL[f + 8, id], 1, 0));
                            A = md_Aardvark_RALDAREN.I2C(id, 65049 + f, "W", 3, 3, ref x) ;
                        }

                        break;
                    }

                case "ModS":
                    {
                        // ModS follows the same layout as ModE one bit lower, at bit 2 of each
                        // edge register. The second loop rewrites 65049..65052 from ModSL[8..11].
                        // For example, f equal to 5 writes ModS[5] to 65042.
                        for (f = 0; f <= 11; f++)
                        {
                            x = Conversions.ToInteger(Interaction.IIf(md_Declarations.ModS[f, id], 1, 0));
                            A = md_Aardvark_RALDAREN.I2C(id, 65037 + f, "W", 2, 2, ref x);
                        }

                        for (f = 0; f <= 3; f++)
                        {
                            x = Conversions.ToInteger(Interaction.IIf(md_Declarations.ModSL[f + 8, id], 1, 0));
                            A = md_Aardvark_RALDAREN.I2C(id, 65049 + f, "W", 2, 2, ref x);
                        }

                        break;
                    }

                case "PWMD":
                    {
                        x = 0;
                        // Six flags are packed into bits 0..5, flag h at weight 2^h. For example,
                        // flags 0 and 2 set gives 5.
                        for (h = 0; h <= 5; h++)
                        {
                            n = Conversions.ToInteger(Interaction.IIf(md_Declarations.PWMD[h, id], 1, 0));
                            x = (int)Math.Round((double)(x + n * Math.Pow(2.0, h)));
                        }

                        // Field 5..0 of 65097 takes the packed value. It is at most 63, reached
                        // when all six flags are true.
                        A = md_Aardvark_RALDAREN.I2C(id, 65097, "W", 5, 0, ref x) ;
                        break;
                    }

                case "DT":
                    {
                        // Each dead-time register holds two entries: even DT index in the high
                        // nibble and odd index in the low nibble. Both loops must run to fill a
                        // register.
                        for (h = 0; h <= 5; h++)
                        {
                            // For h equal to 2, register 65057 gets DT[4] in its high nibble here
                            // and DT[5] in its low nibble from the next loop. Only row 1 of the
                            // middle dimension of DT is used.
                            x = md_Conversion.DTCmb_2_Reg(md_Declarations.DT[h * 2, 1, id]);
                            A = md_Aardvark_RALDAREN.I2C(id, 65055 + h, "W", 7, 4, ref x);
                        }

                        for (h = 0; h <= 5; h++)
                        {
                            x = md_Conversion.DTCmb_2_Reg(md_Declarations.DT[h * 2 + 1, 1, id]);
                            A = md_Aardvark_RALDAREN.I2C(id, 65055 + h, "W", 3, 0, ref x);
                        }

                        break;
                    }

                case "DTThresh":
                    {
                        // DTThresh is written as the whole byte of 65054, the register just below
                        // the first dead-time register, 65055.
                        x = md_Declarations.DTThresh[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65054, "W", 7, 0, ref x);
                        break;
                    }

                case "Vout_trans_dis":
                    {
                        // The value is rounded to an integer before it goes into bit 2 of 65125.
                        // VOUT_DROOP_SMPL takes 1..0 of that register and Snubber Select takes bit
                        // 7.
                        x = (int)Math.Round((double)md_Declarations.Vout_trans_dis[id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65125, "W", 2, 2, ref x);
                        break;
                    }

                case "DTUpdate":
                    {
                        // DTScale, DTUpdate, ADT_ref and DTAvgT split register 65053 as bits 2..0,
                        // 5..3, 6 and 7, so the four cases together cover the byte. This one is
                        // three bits wide, values 0..7.
                        x = md_Declarations.DTUpdate[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65053, "W", 5, 3, ref x);
                        break;
                    }

                case "DTAvgT":
                    {
                        x = md_Declarations.AvgT[id];
                        // The stored array is named AvgT although the case name is DTAvgT. It
                        // fills bit 7 of 65053.
                        A = md_Aardvark_RALDAREN.I2C(id, 65053, "W", 7, 7, ref x);
                        break;
                    }

                case "ADT_ref":
                    {
                        x = md_Declarations.ADT_ref[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65053, "W", 6, 6, ref x);
                        break;
                    }

                case "DTScale":
                    {
                        // The case name DTScale reads from the ADS array, into the low three bits
                        // 2..0.
                        x = md_Declarations.ADS[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65053, "W", 2, 0, ref x);
                        break;
                    }

                case "Pulse Skip":
                    {
                        // Register 65104 is shared by seven cases: Pulse Skip0 at bit 0, this one
                        // at bit 1, PulseSkip_SS at bit 2, EOC_shutdown at bit 3, pulse_kill at
                        // bit 4, SR_trans at bit 5 and PS_ON_TIME at bits 7..6.
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.PulseSkip[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65104, "W", 1, 1, ref x);
                        break;
                    }

                case "Pulse Skip0":
                    {
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.PulseSkipZ[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65104, "W", 0, 0, ref x);
                        break;
                    }

                case "PS_ON_TIME":
                    {
                        x = md_Declarations.PS_ON_Time[id];
                        // Two bits, 7..6, so PS_ON_Time values 0..3 fit. It is the only multi-bit
                        // field of 65104.
                        A = md_Aardvark_RALDAREN.I2C(id, 65104, "W", 7, 6, ref x);
                        break;
                    }

                case "PulseSkip_SS":
                    {
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.PulseSkip_SS[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65104, "W", 2, 2, ref x);
                        break;
                    }

                case "EOC_shutdown":
                    {
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.EOC_shutdown[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65104, "W", 3, 3, ref x);
                        break;
                    }

                case "pulse_kill":
                    {
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.PULSE_KILL[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65104, "W", 4, 4, ref x);
                        break;
                    }

                case "SR_trans":
                    {
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.SR_trans[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65104, "W", 5, 5, ref x);
                        break;
                    }

                case "Fast_phase_in":
                    {
                        // Bit 0 of 65099. LLMH, LLMS and DLLM take bits 2..1, 4..3 and 7..5 of the
                        // same register.
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.Fast_Phase_In[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65099, "W", 0, 0, ref x);
                        break;
                    }

                case "VS Mod":
                    {
                        // Only VSBM index 0 is used, placed in bits 2..1 of 65111. The other
                        // fields of that register come from DUpdate at bit 0, DBG at 5..4, OCP
                        // Duty at 6 and DBE at 7, and bit 3 is written by none of these.
                        x = md_Declarations.VSBM[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65111, "W", 2, 1, ref x);
                        break;
                    }

                case "VS Enable":
                    {
                        // Three byte images are built first, one per register, and then summed bit
                        // by bit. Each starts at all zeros because a new int array is zero-filled.
                        var vsBits1 = new int[8];
                        var vsBits2 = new int[8];
                        var vsBits3 = new int[8];
                        for (h = 0; h <= 3; h++)
                        {
                            // Each byte holds four pairs. The enable flag goes to the odd bit and
                            // the select flag to the even bit below it, starting from bit 7.
                            // Register 65062 takes entries 0..3, 65063 takes 4..7 and 65064 takes
                            // 8..11.
                            vsBits1[7 - h * 2] = Conversions.ToInteger(Interaction.IIf(md_Declarations.VSBE[h, id], 1, 0));
                            vsBits1[6 - h * 2] = Conversions.ToInteger(Interaction.IIf(md_Declarations.VSBS[h, id], 1, 0));
                            vsBits2[7 - h * 2] = Conversions.ToInteger(Interaction.IIf(md_Declarations.VSBE[h + 4, id], 1, 0));
                            vsBits2[6 - h * 2] = Conversions.ToInteger(Interaction.IIf(md_Declarations.VSBS[h + 4, id], 1, 0));
                            vsBits3[7 - h * 2] = Conversions.ToInteger(Interaction.IIf(md_Declarations.VSBE[h + 8, id], 1, 0));
                            vsBits3[6 - h * 2] = Conversions.ToInteger(Interaction.IIf(md_Declarations.VSBS[h + 8, id], 1, 0));
                        }

                        // For example, if only VSBE[0] is true, vsBits1[7] is 1 and 65062 gets
                        // 128. With VSBS[0] also true it gets 192. VSBE[3] alone would give 2.
                        x = 0;
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + vsBits1[h] * Math.Pow(2.0, h)));
                        A = md_Aardvark_RALDAREN.I2C(id, 65062, "W", 7, 0, ref x) ;

                        x = 0;
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + vsBits2[h] * Math.Pow(2.0, h)));
                        // vsBits2 carries entries 4..7 in the same positions, entry 4 in bits 7..6
                        // and entry 7 in bits 1..0. It is written whole to 65063.
                        A = md_Aardvark_RALDAREN.I2C(id, 65063, "W", 7, 0, ref x) ;

                        x = 0;
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + vsBits3[h] * Math.Pow(2.0, h)));
                        // Entries 8..11 go to the full byte of 65064, which also holds FF Gain in
                        // 1..0 and FF SS at bit 3.
                        A = md_Aardvark_RALDAREN.I2C(id, 65064, "W", 7, 0, ref x) ;

                        break;
                    }

                case "SR Delay":
                    {
                        // Six-bit field 5..0 of 65106, values 0..63. UCB owns bits 7..6 of the
                        // same register.
                        x = md_Declarations.SR_Delay[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65106, "W", 5, 0, ref x);
                        break;
                    }

                case "DBE":
                    {
                        // DBE takes the top bit of 65111. DBG below takes bits 5..4, values 0..3.
                        x = md_Declarations.DBE[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65111, "W", 7, 7, ref x);
                        break;
                    }

                case "DBG":
                    {
                        x = md_Declarations.DBG[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65111, "W", 5, 4, ref x);
                        break;
                    }

                case "DBES":
                    {
                        // The index picks a nibble pattern. That pattern goes to bits 7..4, and
                        // its complement (15 minus it) goes to bits 3..0. For example, index 0
                        // writes 12 and 3. An index outside 0..5 reuses whatever x held before.
                        switch (md_Declarations.DBES[id])
                        {
                            case 0:
                                x = 12;
                                break;
                            case 1:
                                x = 10;
                                break;
                            case 2:
                                x = 9;
                                break;
                            case 3:
                                x = 6;
                                break;
                            case 4:
                                x = 5;
                                break;
                            case 5:
                                x = 3;
                                break;
                        }

                        // fVal copies the pattern before the first transfer, because x is passed
                        // by ref and is reused for the complement. Index 3 writes 6 to bits 7..4
                        // and 9 to 3..0. An index outside 0..5 leaves x at its initial 0 and
                        // writes 0 and 15.
                        fVal = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 65110, "W", 7, 4, ref x);
                        x = 15 - fVal;
                        A = md_Aardvark_RALDAREN.I2C(id, 65110, "W", 3, 0, ref x);
                        break;
                    }

                case "DUpdate":
                    {
                        // Filter also tests DUpdate when choosing its LF gain multiplier. Filter
                        // reads the stored value, not this bit, so the multiplier follows
                        // md_Declarations even before this case runs.
                        x = md_Declarations.DUpdate[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65111, "W", 0, 0, ref x);
                        break;
                    }

                case "Duty_val_edge":
                    {
                        // This case writes all eight bits of 65110, the register DBES splits into
                        // two nibbles. Whichever of the two cases runs later sets the byte's full
                        // content.
                        x = md_Declarations.Duty_bal_ES[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65110, "W", 7, 0, ref x);
                        break;
                    }

                case "OCP Duty":
                    {
                        // Bit 6 of 65111, between DBG at 5..4 and DBE at 7.
                        x = md_Declarations.OCP_Duty[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65111, "W", 6, 6, ref x);
                        break;
                    }

                case "Sync":
                    {
                        // Three single-bit fields of 65109 in three transfers: Sy_E at bit 6, Sy_J
                        // at bit 1 and Sy_R at bit 0. The nested Sync_E, Sync_J and Sync_5 cases
                        // write similar bits of a different register, 65163.
                        x = md_Declarations.Sy_E[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65109, "W", 6, 6, ref x);
                        x = md_Declarations.Sy_J[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65109, "W", 1, 1, ref x);
                        x = md_Declarations.Sy_R[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65109, "W", 0, 0, ref x);
                        break;
                    }

                case "Go PWM":
                    {
                        // All Go cases write the whole byte of 65024, so every bit of that byte
                        // takes the given pattern. This differs from the single-bit writes to bit
                        // 3, 4 or 5 that follow some setting changes.
                        x = 86;
                        A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 7, 0, ref x);
                        break;
                    }

                case "Go V":
                    {
                        // 1 sets only bit 0 of 65024 and clears the other seven.
                        x = 1;
                        A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 7, 0, ref x);
                        break;
                    }

                case "Go F":
                    {
                        // 8 sets only bit 3 of 65024.
                        x = 8;
                        A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 7, 0, ref x);
                        break;
                    }

                case "Go All":
                    {
                        // 255 sets all eight bits of 65024. HFADC writes this same value after
                        // changing its field.
                        x = 255;
                        A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 7, 0, ref x);
                        break;
                    }

                case "Go_SYNC":
                    {
                        // 64 sets only bit 6 of 65024.
                        x = 64;
                        A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 7, 0, ref x);
                        break;
                    }

                case "VOUT_OV Flag":
                    {
                        // Each flag set has four entries. Entry 0 goes to a field of a summary
                        // register in 65072..65075, and entries 1, 2 and 3 go to bits 7..6, 2..0
                        // and 5..3 of a register of its own. Here entry 0 takes bits 3..0 of
                        // 65072.
                        x = md_Declarations.VOUT_OV_F[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65072, "W", 3, 0, ref x);
                        x = md_Declarations.VOUT_OV_F[1, id];
                        // Entries 1..3 fill bits 7..6, 5..3 and 2..0 of register 65, so together
                        // they cover its whole byte. The write order 7..6, then 2..0, then 5..3 is
                        // not bit order, and no field overlaps another.
                        A = md_Aardvark_RALDAREN.I2C(id, 65, "W", 7, 6, ref x);
                        x = md_Declarations.VOUT_OV_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65, "W", 2, 0, ref x);
                        x = md_Declarations.VOUT_OV_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65, "W", 5, 3, ref x);
                        break;
                    }

                case "VOUT_OV_FAST Flag":
                    {
                        // Fast sets use a two-bit entry 0 in bits 1..0 of one of 65068..65071.
                        // Here it is 65071, whose bits 7..2 hold the VOUT_OV_FAST_SETTING value.
                        x = md_Declarations.VOUT_OV_FAST_F[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65071, "W", 1, 0, ref x);
                        x = md_Declarations.VOUT_OV_FAST_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65076, "W", 7, 6, ref x);
                        x = md_Declarations.VOUT_OV_FAST_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65076, "W", 2, 0, ref x);
                        x = md_Declarations.VOUT_OV_FAST_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65076, "W", 5, 3, ref x);
                        break;
                    }

                case "VOUT_UV Flag":
                    {
                        x = md_Declarations.VOUT_UV_F[0, id];
                        // Entry 0 takes the three bits 10..8 of 65072, so values 0..7. Its own
                        // register is 69.
                        A = md_Aardvark_RALDAREN.I2C(id, 65072, "W", 10, 8, ref x);
                        x = md_Declarations.VOUT_UV_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 69, "W", 7, 6, ref x);
                        x = md_Declarations.VOUT_UV_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 69, "W", 2, 0, ref x);
                        x = md_Declarations.VOUT_UV_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 69, "W", 5, 3, ref x);
                        break;
                    }

                case "IOUT_OC_UV Flag":
                    {
                        x = md_Declarations.IOUT_OC_UV_F[0, id];
                        // Entry 0 takes bits 15..14 of 65072, two bits, values 0..3. Entries 1..3
                        // go to register 73.
                        A = md_Aardvark_RALDAREN.I2C(id, 65072, "W", 15, 14, ref x);
                        x = md_Declarations.IOUT_OC_UV_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 73, "W", 7, 6, ref x);
                        x = md_Declarations.IOUT_OC_UV_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 73, "W", 2, 0, ref x);
                        x = md_Declarations.IOUT_OC_UV_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 73, "W", 5, 3, ref x);
                        break;
                    }

                case "VIN_OV Flag":
                    {
                        x = md_Declarations.VIN_OV_F[0, id];
                        // Entry 0 takes bits 7..4 of 65072, four bits. Entries 1..3 go to register
                        // 86.
                        A = md_Aardvark_RALDAREN.I2C(id, 65072, "W", 7, 4, ref x);
                        x = md_Declarations.VIN_OV_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 86, "W", 7, 6, ref x);
                        x = md_Declarations.VIN_OV_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 86, "W", 2, 0, ref x);
                        x = md_Declarations.VIN_OV_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 86, "W", 5, 3, ref x);
                        break;
                    }

                case "VIN_UV Flag":
                    {
                        x = md_Declarations.VIN_UV_F[0, id];
                        // Entry 0 takes bits 13..11 of 65072. VOUT_OV, VIN_OV, VOUT_UV, this set
                        // and IOUT_OC_UV fill 65072 from bit 0 to bit 15 without gaps.
                        A = md_Aardvark_RALDAREN.I2C(id, 65072, "W", 13, 11, ref x);
                        x = md_Declarations.VIN_UV_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 90, "W", 7, 6, ref x);
                        x = md_Declarations.VIN_UV_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 90, "W", 2, 0, ref x);
                        x = md_Declarations.VIN_UV_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 90, "W", 5, 3, ref x);
                        break;
                    }

                case "OT Flag":
                    {
                        x = md_Declarations.OT_F[0, id];
                        // Register 65074 holds OT in 3..0, TON_MAX in 7..4 and POUT_OP in 11..8.
                        // This method writes nothing to bits 15..12 of 65074.
                        A = md_Aardvark_RALDAREN.I2C(id, 65074, "W", 3, 0, ref x);
                        x = md_Declarations.OT_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 80, "W", 7, 6, ref x);
                        x = md_Declarations.OT_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 80, "W", 2, 0, ref x);
                        x = md_Declarations.OT_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 80, "W", 5, 3, ref x);
                        break;
                    }

                case "TON_MAX Flag":
                    {
                        x = md_Declarations.TON_MAX_F[0, id];
                        // Entry 0 takes bits 7..4 of 65074. Entries 1..3 go to register 99 with
                        // the usual 7..6, 2..0, 5..3 split.
                        A = md_Aardvark_RALDAREN.I2C(id, 65074, "W", 7, 4, ref x);
                        x = md_Declarations.TON_MAX_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 99, "W", 7, 6, ref x);
                        x = md_Declarations.TON_MAX_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 99, "W", 2, 0, ref x);
                        x = md_Declarations.TON_MAX_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 99, "W", 5, 3, ref x);
                        break;
                    }

                case "POUT_OP Flag":
                    {
                        x = md_Declarations.POUT_OP_F[0, id];
                        // Entry 0 takes bits 11..8 of 65074. Entries 1..3 go to register 105.
                        A = md_Aardvark_RALDAREN.I2C(id, 65074, "W", 11, 8, ref x);
                        x = md_Declarations.POUT_OP_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 105, "W", 7, 6, ref x);
                        x = md_Declarations.POUT_OP_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 105, "W", 2, 0, ref x);
                        x = md_Declarations.POUT_OP_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 105, "W", 5, 3, ref x);
                        break;
                    }

                case "GPIO1 Flag":
                    {
                        x = md_Declarations.GPIO1_F[0, id];
                        // Register 65075 is split into four nibbles, GPIO1 at 3..0 up to GPIO4 at
                        // 15..12. Each GPIO set's own register is one of 65081..65084, in GPIO
                        // order.
                        A = md_Aardvark_RALDAREN.I2C(id, 65075, "W", 3, 0, ref x);
                        x = md_Declarations.GPIO1_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65081, "W", 7, 6, ref x);
                        x = md_Declarations.GPIO1_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65081, "W", 2, 0, ref x);
                        x = md_Declarations.GPIO1_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65081, "W", 5, 3, ref x);
                        break;
                    }

                case "GPIO2 Flag":
                    {
                        x = md_Declarations.GPIO2_F[0, id];
                        // GPIO2 takes nibble 7..4 of 65075 and register 65082.
                        A = md_Aardvark_RALDAREN.I2C(id, 65075, "W", 7, 4, ref x);
                        x = md_Declarations.GPIO2_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65082, "W", 7, 6, ref x);
                        x = md_Declarations.GPIO2_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65082, "W", 2, 0, ref x);
                        x = md_Declarations.GPIO2_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65082, "W", 5, 3, ref x);
                        break;
                    }

                case "GPIO3 Flag":
                    {
                        x = md_Declarations.GPIO3_F[0, id];
                        // GPIO3 takes nibble 11..8 of 65075 and register 65083.
                        A = md_Aardvark_RALDAREN.I2C(id, 65075, "W", 11, 8, ref x);
                        x = md_Declarations.GPIO3_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65083, "W", 7, 6, ref x);
                        x = md_Declarations.GPIO3_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65083, "W", 2, 0, ref x);
                        x = md_Declarations.GPIO3_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65083, "W", 5, 3, ref x);
                        break;
                    }

                case "GPIO4 Flag":
                    {
                        x = md_Declarations.GPIO4_F[0, id];
                        // GPIO4 takes the top nibble, 15..12, of 65075 and register 65084.
                        A = md_Aardvark_RALDAREN.I2C(id, 65075, "W", 15, 12, ref x);
                        x = md_Declarations.GPIO4_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65084, "W", 7, 6, ref x);
                        x = md_Declarations.GPIO4_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65084, "W", 2, 0, ref x);
                        x = md_Declarations.GPIO4_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65084, "W", 5, 3, ref x);
                        break;
                    }

                case "IOUT_OC Flag":
                    {
                        x = md_Declarations.IOUT_OC_F[0, id];
                        // Register 65073 holds IOUT_OC in 3..0, IOUT_UC in 7..4, IIN_OC in 11..8
                        // and ISHARE in 15..12, so four cases fill it completely.
                        A = md_Aardvark_RALDAREN.I2C(id, 65073, "W", 3, 0, ref x);
                        x = md_Declarations.IOUT_OC_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 71, "W", 7, 6, ref x);
                        x = md_Declarations.IOUT_OC_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 71, "W", 2, 0, ref x);
                        x = md_Declarations.IOUT_OC_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 71, "W", 5, 3, ref x);
                        break;
                    }

                case "IOUT_OC_FAST Flag":
                    {
                        x = md_Declarations.IOUT_OC_FAST_F[0, id];
                        // Two-bit entry 0 goes to 1..0 of 65069. Bits 7..2 of that register carry
                        // the value sent by IOUT_OC_FAST_SETTING.
                        A = md_Aardvark_RALDAREN.I2C(id, 65069, "W", 1, 0, ref x);
                        x = md_Declarations.IOUT_OC_FAST_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65077, "W", 7, 6, ref x);
                        x = md_Declarations.IOUT_OC_FAST_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65077, "W", 2, 0, ref x);
                        x = md_Declarations.IOUT_OC_FAST_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65077, "W", 5, 3, ref x);
                        break;
                    }

                case "IOUT_UC Flag":
                    {
                        x = md_Declarations.IOUT_UC_F[0, id];
                        // IOUT_UC takes nibble 7..4 of 65073. Entries 1..3 go to register 76.
                        A = md_Aardvark_RALDAREN.I2C(id, 65073, "W", 7, 4, ref x);
                        x = md_Declarations.IOUT_UC_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 76, "W", 7, 6, ref x);
                        x = md_Declarations.IOUT_UC_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 76, "W", 2, 0, ref x);
                        x = md_Declarations.IOUT_UC_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 76, "W", 5, 3, ref x);
                        break;
                    }

                case "IOUT_UC_FAST Flag":
                    {
                        x = md_Declarations.IOUT_UC_FAST_F[0, id];
                        // Entry 0 goes to bits 1..0 of 65070. Bits 7..2 of that register are
                        // written by IOUT_UC_FAST_SETTING.
                        A = md_Aardvark_RALDAREN.I2C(id, 65070, "W", 1, 0, ref x);
                        x = md_Declarations.IOUT_UC_FAST_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65078, "W", 7, 6, ref x);
                        x = md_Declarations.IOUT_UC_FAST_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65078, "W", 2, 0, ref x);
                        x = md_Declarations.IOUT_UC_FAST_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65078, "W", 5, 3, ref x);
                        break;
                    }

                case "IIN_OC Flag":
                    {
                        x = md_Declarations.IIN_OC_F[0, id];
                        // IIN_OC takes nibble 11..8 of 65073. Entries 1..3 go to register 92.
                        A = md_Aardvark_RALDAREN.I2C(id, 65073, "W", 11, 8, ref x);
                        x = md_Declarations.IIN_OC_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 92, "W", 7, 6, ref x);
                        x = md_Declarations.IIN_OC_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 92, "W", 2, 0, ref x);
                        x = md_Declarations.IIN_OC_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 92, "W", 5, 3, ref x);
                        break;
                    }

                case "IIN_OC_FAST Flag":
                    {
                        x = md_Declarations.IIN_OC_FAST_F[0, id];
                        // Entry 0 goes to bits 1..0 of 65068. IIN_FAST_OC_FAULT_LIMIT writes bit 2
                        // of the same register.
                        A = md_Aardvark_RALDAREN.I2C(id, 65068, "W", 1, 0, ref x);
                        x = md_Declarations.IIN_OC_FAST_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65079, "W", 7, 6, ref x);
                        x = md_Declarations.IIN_OC_FAST_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65079, "W", 2, 0, ref x);
                        x = md_Declarations.IIN_OC_FAST_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65079, "W", 5, 3, ref x);
                        break;
                    }

                case "ISHARE Flag":
                    {
                        x = md_Declarations.ISHARE_F[0, id];
                        // ISHARE takes the top nibble of 65073. Its own register is 65080, just
                        // below the GPIO flag registers.
                        A = md_Aardvark_RALDAREN.I2C(id, 65073, "W", 15, 12, ref x);
                        x = md_Declarations.ISHARE_F[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65080, "W", 7, 6, ref x);
                        x = md_Declarations.ISHARE_F[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65080, "W", 2, 0, ref x);
                        x = md_Declarations.ISHARE_F[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65080, "W", 5, 3, ref x);
                        break;
                    }

                case "Temp Sensing Point":
                    {
                        // Bits 1..0 of 65122, the register where Filter puts E_Type in bit 7.
                        // Temp_hyst and Low_temp_thres fill 3..2 and 6..4.
                        x = md_Declarations.Temp_Sensing_Point[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65122, "W", 1, 0, ref x);
                        break;
                    }

                case "Temp Sense Aveg":
                    {
                        // Register 65127 takes Temp Sense Aveg in 2..0 and HF ADC in 7..4. Neither
                        // of these cases writes bit 3.
                        x = md_Declarations.Temp_Sense_Aveg[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65127, "W", 2, 0, ref x);
                        break;
                    }

                case "HF ADC Samp":
                    {
                        // Four-bit field 7..4 of 65127, values 0..15.
                        x = md_Declarations.HF_ADC[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65127, "W", 7, 4, ref x);
                        break;
                    }

                case "Temp Resolution":
                    {
                        // Two bits, 6..5 of 65114, values 0..3. Current Source Temp, Level Shift
                        // Temp, DOSA Enable and Rev Diode Temp Enable take the other bits of this
                        // register.
                        x = md_Declarations.Temp_Sense_Res[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65114, "W", 6, 5, ref x);
                        break;
                    }

                case "Time Unit":
                    {
                        // The four writes fill 65086 completely. VO_Time_Unit rows 0 and 1 take
                        // 2..0 and bit 3, and I_Time_Unit rows 0 and 1 take 6..4 and bit 7.
                        x = md_Declarations.VO_Time_Unit[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65086, "W", 2, 0, ref x);
                        x = md_Declarations.VO_Time_Unit[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65086, "W", 3, 3, ref x);
                        x = md_Declarations.I_Time_Unit[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65086, "W", 6, 4, ref x);
                        x = md_Declarations.I_Time_Unit[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65086, "W", 7, 7, ref x);
                        break;
                    }

                case "Watchdog Timer":
                    {
                        // Two bits, 1..0 of 65087, values 0..3.
                        x = md_Declarations.Watchdog_Timer[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65087, "W", 1, 0, ref x);
                        break;
                    }

                case "PWM_Mask":
                    {
                        // Six separate single-bit writes set bits 0..5 of 65085, one transfer
                        // each. PWMD instead packs its six flags into one transfer. A ends up
                        // reflecting only the last write, bit 5.
                        x = md_Declarations.PWM_Mask[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65085, "W", 0, 0, ref x);
                        x = md_Declarations.PWM_Mask[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65085, "W", 1, 1, ref x);
                        x = md_Declarations.PWM_Mask[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65085, "W", 2, 2, ref x);
                        x = md_Declarations.PWM_Mask[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65085, "W", 3, 3, ref x);
                        x = md_Declarations.PWM_Mask[4, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65085, "W", 4, 4, ref x);
                        x = md_Declarations.PWM_Mask[5, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65085, "W", 5, 5, ref x);
                        break;
                    }

                case "CONTROL Pol":
                    {
                        x = md_Declarations.Cont_Pol[id];
                        // Register 2 holds HW Stop at bit 0, CONTROL Pol at bit 1 and HW/SW Type
                        // at bits 4..2, each written by its own case.
                        A = md_Aardvark_RALDAREN.I2C(id, 2, "W", 1, 1, ref x);
                        break;
                    }

                case "SW On/Off":
                    {
                        x = md_Declarations.SW_On_Off[id];
                        // Two bits, 7..6 of register 1, values 0..3.
                        A = md_Aardvark_RALDAREN.I2C(id, 1, "W", 7, 6, ref x);
                        break;
                    }

                case "HW Stop":
                    {
                        x = md_Declarations.HW_Stop[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 2, "W", 0, 0, ref x);
                        break;
                    }

                case "HW/SW Type":
                    {
                        x = md_Declarations.HW_SW_Type[id];
                        // Three bits, 4..2 of register 2, values 0..7.
                        A = md_Aardvark_RALDAREN.I2C(id, 2, "W", 4, 2, ref x);
                        break;
                    }

                case "IIN_Cal_Gain":
                    {
                        // The exponent in row 0 becomes a five-bit two's-complement field, while
                        // the mantissa in row 1 goes in as stored. Only IOUT_Cal_Offset also
                        // converts its mantissa, so the other calibration cases expect a
                        // non-negative row 1.
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IIN_Cal_Gain[0, id], 5));
                        x = md_Declarations.IIN_Cal_Gain[1, id];
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 65113, "W", 15, 0, ref x);
                        break;
                    }

                case "VIN_Scale_Monitor":
                    {
                        // Same packing as IIN_Cal_Gain, sent as one 16-bit word to 65112.
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_Scale_Monitor[0, id], 5));
                        x = md_Declarations.VIN_Scale_Monitor[1, id];
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 65112, "W", 15, 0, ref x);
                        break;
                    }

                case "IOUT_Cal_Gain":
                    {
                        // Same packing, sent to register 56. Register 57, written by
                        // IOUT_Cal_Offset, is its neighbour.
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_Cal_Gain[0, id], 5));
                        x = md_Declarations.IOUT_Cal_Gain[1, id];
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 56, "W", 15, 0, ref x);
                        break;
                    }

                case "IOUT_Cal_Offset":
                    {
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_Cal_Offset[0, id], 5));
                        // The offset mantissa is converted to 11-bit two's complement, so a stored
                        // −3 becomes 2045, which is 2048 − 3.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_Cal_Offset[1, id], 11));
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 57, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_Scale_Monitor":
                    {
                        // Same packing as the gain cases, to register 42.
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VOUT_Scale_Monitor[0, id], 5));
                        x = md_Declarations.VOUT_Scale_Monitor[1, id];
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 42, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_Scale_Loop":
                    {
                        // Same packing, to register 41, one below VOUT_Scale_Monitor.
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VOUT_Scale_Loop[0, id], 5));
                        x = md_Declarations.VOUT_Scale_Loop[1, id];
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 41, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_EXP":
                    {
                        // Writes the five-bit exponent field of register 32 that every VOUT_* case
                        // below reads back. Send this before those values so they are scaled with
                        // the new exponent. For example, −9 becomes 23.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VOUT_EXP[id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "W", 4, 0, ref x);
                        break;
                    }

                case "IOUT_LIMITS_EXP":
                    {
                        // Only row 0, the exponent, of each limit is sent, into bits 15..11 of
                        // registers 70, 74 and 75. The mantissa cases with the same names fill
                        // bits 10..0 of these registers.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_OC_FAULT_LIMIT[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 70, "W", 15, 11, ref x);
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_OC_WARN_LIMIT[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 74, "W", 15, 11, ref x);
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_UC_FAULT_LIMIT[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 75, "W", 15, 11, ref x);
                        break;
                    }

                case "VIN_LIMITS_EXP":
                    {
                        // Exponents for the VIN limits go to registers 85, 89, 53 and 54. Their
                        // mantissas come from VIN_OV_FAULT_LIMIT, VIN_UV_FAULT_LIMIT, VIN_ON and
                        // VIN_OFF.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_OV_FAULT_LIMIT[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 85, "W", 15, 11, ref x);
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_UV_FAULT_LIMIT[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 89, "W", 15, 11, ref x);
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_ON[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 53, "W", 15, 11, ref x);
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_OFF[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 54, "W", 15, 11, ref x);
                        break;
                    }

                case "POUT_LIMITS_EXP":
                    {
                        // The exponent goes to 15..11 of register 104. POUT_OP_FAULT_LIMIT writes
                        // the mantissa bits of the same register.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.POUT_OP_FAULT_LIMIT[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 104, "W", 15, 11, ref x);
                        break;
                    }

                case "IIN_LIMITS_EXP":
                    {
                        // The exponent goes to 15..11 of register 91. IIN_OC_FAULT_LIMIT fills
                        // bits 10..0.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IIN_OC_FAULT_LIMIT[0, id], 5));
                        A = md_Aardvark_RALDAREN.I2C(id, 91, "W", 15, 11, ref x);
                        break;
                    }

                case "VOUT_COMMAND":
                    {
                        // Reading register 32 also overwrites the stored VOUT_EXP. The UI copy
                        // therefore follows the device after any of these output-voltage writes,
                        // not only after VOUT_EXP itself.
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // Linear16 output values are divided by 2^VOUT_EXP, where the exponent is
                        // read fresh from register 32 rather than taken from the stored copy. For
                        // example, with an exponent of −9, 1.2 V becomes 1.2 × 512 = 614.4,
                        // written as 614.
                        x = (int)Math.Round(md_Declarations.VOUT_COMMAND[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 33, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_TRIM":
                    {
                        // The same exponent read precedes the trim. For example, with an exponent
                        // of −9, a trim of −0.01 gives −5.12, rounded to −5.
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        fVal = (int)Math.Round(md_Declarations.VOUT_TRIM[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        // Trim and offset can be negative, so the raw count is converted to a
                        // 16-bit two's-complement word before the write.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", fVal, 16));
                        A = md_Aardvark_RALDAREN.I2C(id, 34, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_CAL_OFFSET":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // Same path as VOUT_TRIM but into register 35. An offset of 0.004 at
                        // exponent −9 is 2.048, written as 2.
                        fVal = (int)Math.Round(md_Declarations.VOUT_CAL_OFFSET[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", fVal, 16));
                        A = md_Aardvark_RALDAREN.I2C(id, 35, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_MAX":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // Unlike trim and offset, no two's-complement step is applied. At exponent
                        // −9, 1.5 gives 768.
                        x = (int)Math.Round(md_Declarations.VOUT_MAX[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 36, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_DROOP":
                    {
                        // An exponent is chosen for the entered value (index 2) with 1023 passed
                        // as the limit. The mantissa is then the value divided by 2^exponent, and
                        // the two are packed into one linear11 word.
                        md_Declarations.VOUT_DROOP[0, id] = md_Conversion.EXP_Select(md_Declarations.VOUT_DROOP[2, id], 1023);
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VOUT_DROOP[0, id], 5));
                        // Row 1 is overwritten with the unrounded mantissa, so it reflects the
                        // exponent chosen on this call. If EXP_Select returns −8, 2.5 gives 640.
                        md_Declarations.VOUT_DROOP[1, id] = (float)(md_Declarations.VOUT_DROOP[2, id] / Math.Pow(2d, (double)md_Declarations.VOUT_DROOP[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VOUT_DROOP[1, id], 11));
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 40, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_DROOP_SMPL":
                    {
                        // Two bits, 1..0 of 65125, values 0..3.
                        x = md_Declarations.VOUT_DROOP_SMPL_R[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65125, "W", 1, 0, ref x);
                        break;
                    }

                case "Snubber Select":
                    {
                        // Snubber_select is cast to int before going into bit 7 of 65125.
                        x = (int)md_Declarations.Snubber_select[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65125, "W", 7, 7, ref x);
                        break;
                    }

                case "VOUT_Trans":
                    {
                        // Same selection and packing as VOUT_DROOP, into register 39 instead of
                        // 40. Rows 0 and 1 of vout_trans are updated as a side effect.
                        md_Declarations.vout_trans[0, id] = md_Conversion.EXP_Select(md_Declarations.vout_trans[2, id], 1023);
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.vout_trans[0, id], 5));
                        md_Declarations.vout_trans[1, id] = (float)(md_Declarations.vout_trans[2, id] / Math.Pow(2d, (double)md_Declarations.vout_trans[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.vout_trans[1, id], 11));
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 39, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_OV_FAULT_LIMIT":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // At exponent −9, a limit of 1.32 gives 675.84, written as 676 to register
                        // 64.
                        x = (int)Math.Round(md_Declarations.VOUT_OV_FAULT_LIMIT[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 64, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_OV_WARN_LIMIT":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // At exponent −9, 1.26 gives 645.12, written as 645 to register 66.
                        x = (int)Math.Round(md_Declarations.VOUT_OV_WARN_LIMIT[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 66, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_UV_WARN_LIMIT":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // At exponent −9, 1.14 gives 583.68, written as 584 to register 67.
                        x = (int)Math.Round(md_Declarations.VOUT_UV_WARN_LIMIT[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 67, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_UV_FAULT_LIMIT":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // At exponent −9, 0.96 gives 491.52, written as 492 to register 68.
                        x = (int)Math.Round(md_Declarations.VOUT_UV_FAULT_LIMIT[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 68, "W", 15, 0, ref x);
                        break;
                    }

                case "IOUT_OC_LV_FAULT_LIMIT":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // This limit lands in register 72 but is scaled by the output-voltage
                        // exponent from register 32, the same as the VOUT values.
                        x = (int)Math.Round(md_Declarations.IOUT_OC_LV_FAULT_LIMIT[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 72, "W", 15, 0, ref x);
                        break;
                    }

                case "VOUT_OV_FAST_SETTING":
                    {
                        // Row 1 is replaced by the result of VOUT_OV_FAST_SETTING_Conv applied to
                        // row 2 with "R", then rounded and sent to bits 7..2 of 65071. Bits 1..0
                        // keep entry 0 of the VOUT_OV_FAST flag.
                        md_Declarations.VOUT_OV_FAST_SETTING[1, id] = md_Conversion.VOUT_OV_FAST_SETTING_Conv(md_Declarations.VOUT_OV_FAST_SETTING[2, id], id, "R");
                        x = (int)Math.Round((double)md_Declarations.VOUT_OV_FAST_SETTING[1, id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65071, "W", 7, 2, ref x);
                        break;
                    }

                case "VOUT_SR":
                    {
                        // The same VSR value is also sent by the VS Slew Rate case, but to bits
                        // 2..0 of 65247. Each case writes only its own register.
                        x = md_Declarations.VSR[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65151, "W", 2, 0, ref x);
                        break;
                    }

                case "VOV_Sampling":
                    {
                        // Two bits, 3..2 of 65101, values 0..3.
                        x = md_Declarations.VOV_Sampling[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 3, 2, ref x);
                        break;
                    }

                case "PGOOD ON":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // At exponent −9, a PGOOD on level of 1.08 gives 552.96, written as 553 to
                        // register 94.
                        x = (int)Math.Round(md_Declarations.PGOOD_ON[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 94, "W", 15, 0, ref x);
                        break;
                    }

                case "PGOOD OFF":
                    {
                        A = md_Aardvark_RALDAREN.I2C(id, 32, "R", 4, 0, ref x);
                        md_Declarations.VOUT_EXP[id] = md_Conversion.Compliment("G", x, 5);
                        // At exponent −9, 1.0 gives 512, written to register 95.
                        x = (int)Math.Round(md_Declarations.PGOOD_OFF[id] / Math.Pow(2d, (double)md_Declarations.VOUT_EXP[id]));
                        A = md_Aardvark_RALDAREN.I2C(id, 95, "W", 15, 0, ref x);
                        break;
                    }

                case "CBC_Protect":
                    {
                        // Register 65103 is split among six cases: CS2_Range_Reg at bit 0, CS2
                        // Sensing at 1, Constant Current Enable at 2, this one at 3, FOC Timeout
                        // at 6..4 and Constant Current Average at 7.
                        x = md_Declarations.CBC_Protect[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65103, "W", 3, 3, ref x);
                        break;
                    }

                case "IOUT_OC_FAULT_LIMIT":
                    {
                        // Only the 11-bit mantissa is written here. The exponent in bits 15..11 is
                        // written separately by the matching *_LIMITS_EXP case, so both must be
                        // sent for the value to change as a whole.
                        md_Declarations.IOUT_OC_FAULT_LIMIT[1, id] = (float)(md_Declarations.IOUT_OC_FAULT_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.IOUT_OC_FAULT_LIMIT[0, id]));
                        // Row 1 keeps the unrounded mantissa. For example, 20 with an exponent of
                        // −2 gives 20 / 0.25 = 80.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_OC_FAULT_LIMIT[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 70, "W", 10, 0, ref x);
                        break;
                    }

                case "IOUT_OC_WARN_LIMIT":
                    {
                        // For example, 15 with an exponent of −1 gives 30, written to bits 10..0
                        // of register 74.
                        md_Declarations.IOUT_OC_WARN_LIMIT[1, id] = (float)(md_Declarations.IOUT_OC_WARN_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.IOUT_OC_WARN_LIMIT[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_OC_WARN_LIMIT[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 74, "W", 10, 0, ref x);
                        break;
                    }

                case "IOUT_UC_FAULT_LIMIT":
                    {
                        md_Declarations.IOUT_UC_FAULT_LIMIT[1, id] = (float)(md_Declarations.IOUT_UC_FAULT_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.IOUT_UC_FAULT_LIMIT[0, id]));
                        // A negative limit is turned into 11-bit two's complement. For example, −2
                        // at exponent −2 gives −8, which becomes 2040.
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IOUT_UC_FAULT_LIMIT[1, id], 11));
                        // A mantissa of 0 is replaced by 1024, which sets only bit 10 of the
                        // 11-bit field. Zero is therefore never written to this limit.
                        if (x == 0)
                        {
                            x = 1024;
                        }

                        A = md_Aardvark_RALDAREN.I2C(id, 75, "W", 10, 0, ref x);
                        break;
                    }

                case "CS2 Sensing":
                    {
                        x = md_Declarations.CS2_Sense[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65103, "W", 1, 1, ref x);
                        break;
                    }

                case "CS2_Range_Reg":
                    {
                        // Bit 0 of 65103, the lowest field of that register.
                        x = md_Declarations.CS2_Range_Reg[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65103, "W", 0, 0, ref x);
                        break;
                    }

                case "IOUT_OC_FAST_SETTING":
                    {
                        // Row 1 is recomputed from row 2 through IOUT_OC_FAST_SETTING_CONV, then
                        // rounded into bits 7..2 of 65069. The six-bit field holds 0..63.
                        md_Declarations.IOUT_OC_FAST_SETTING[1, id] = md_Conversion.IOUT_OC_FAST_SETTING_CONV(md_Declarations.IOUT_OC_FAST_SETTING[2, id], id, "R");
                        x = (int)Math.Round((double)md_Declarations.IOUT_OC_FAST_SETTING[1, id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65069, "W", 7, 2, ref x);
                        break;
                    }

                case "IOUT_UC_FAST_SETTING":
                    {
                        // Unlike the OC case above, row 1 is sent as stored, with no conversion
                        // from row 2 on this path.
                        x = (int)Math.Round((double)md_Declarations.IOUT_UC_FAST_SETTING[1, id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65070, "W", 7, 2, ref x);
                        break;
                    }

                case "IOUT_UC_FAST_POLE":
                    {
                        // Bit 1 of 65070 carries the pole setting. The value is rounded before the
                        // write.
                        x = (int)Math.Round((double)md_Declarations.IOUT_UC_FAST_POLE[id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65070, "W", 1, 1, ref x);
                        break;
                    }

                case "LLMD":
                    {
                        x = 0;
                        for (h = 0; h <= 5; h++)
                        {
                            // Only entries equal to exactly 1 set a bit. Six bits are packed and
                            // written to bits 6..1.
                            n = Conversions.ToInteger(Interaction.IIf(md_Declarations.LLMD[h, id] == 1, 1, 0));
                            x = (int)Math.Round((double)(x + n * Math.Pow(2.0, h)));
                        }

                        // For example, LLMD[0] and LLMD[5] equal to 1 give 33, which lands with
                        // entry 0 in bit 1 and entry 5 in bit 6 of 65100.
                        A = md_Aardvark_RALDAREN.I2C(id, 65100, "W", 6, 1, ref x) ;
                        break;
                    }

                case "LLMS":
                    {
                        // Two bits, 4..3 of 65099, values 0..3.
                        x = md_Declarations.LLMS[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65099, "W", 4, 3, ref x);
                        break;
                    }

                case "LLMH":
                    {
                        // Two bits, 2..1 of 65099.
                        x = md_Declarations.LLMH[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65099, "W", 2, 1, ref x);
                        break;
                    }

                case "LLM":
                    {
                        // Three bits, 3..1 of 65119, values 0..7.
                        x = md_Declarations.LLM[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65119, "W", 3, 1, ref x);
                        break;
                    }

                case "DLLM":
                    {
                        // Three bits, 7..5 of 65099, the top of the register.
                        x = md_Declarations.DLLM[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65099, "W", 7, 5, ref x);
                        break;
                    }

                case "LLD":
                    {
                        // Three bits, 7..5 of 65116. Diode_Emu_E and SR Toggle take bits 1 and 0.
                        x = md_Declarations.LLD[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65116, "W", 7, 5, ref x);
                        break;
                    }

                case "UCB":
                    {
                        // Two bits, 7..6 of 65106, above SR Delay in 5..0.
                        x = md_Declarations.UCB[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65106, "W", 7, 6, ref x);
                        break;
                    }

                case "Constant Current Enable":
                    {
                        x = md_Declarations.Constant_Current_E[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65103, "W", 2, 2, ref x);
                        break;
                    }

                case "Constant Current Average":
                    {
                        x = md_Declarations.Constant_Current_A[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65103, "W", 7, 7, ref x);
                        break;
                    }

                case "FOC Timeout":
                    {
                        // Three bits, 6..4 of 65103, values 0..7.
                        x = md_Declarations.FOC_Timeout[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65103, "W", 6, 4, ref x);
                        break;
                    }

                case "Diode_Emu_E":
                    {
                        x = md_Declarations.Diode_Emu_E[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65116, "W", 1, 1, ref x);
                        break;
                    }

                case "SR Toggle":
                    {
                        x = md_Declarations.SR_Toggle[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65116, "W", 0, 0, ref x);
                        break;
                    }

                case "OT_FAULT_LIMIT":
                    {
                        // Unlike the current and input limits, both halves go in one 16-bit
                        // transfer to register 79. With exponent −1, 100 gives mantissa 200 and
                        // exponent field 31, so the word is 31 × 2048 + 200 = 63688.
                        md_Declarations.OT_FAULT_LIMIT[1, id] = (float)(md_Declarations.OT_FAULT_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.OT_FAULT_LIMIT[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.OT_FAULT_LIMIT[1, id], 11));
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.OT_FAULT_LIMIT[0, id], 5));
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 79, "W", 15, 0, ref x);
                        break;
                    }

                case "OT_WARN_LIMIT":
                    {
                        // Same encoding as OT_FAULT_LIMIT, to register 81. With exponent 0 the
                        // word equals the rounded value itself.
                        md_Declarations.OT_WARN_LIMIT[1, id] = (float)(md_Declarations.OT_WARN_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.OT_WARN_LIMIT[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.OT_WARN_LIMIT[1, id], 11));
                        fVal = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.OT_WARN_LIMIT[0, id], 5));
                        x = Conversions.ToInteger(md_Conversion.CMB_E_M(fVal, x));
                        A = md_Aardvark_RALDAREN.I2C(id, 81, "W", 15, 0, ref x);
                        break;
                    }

                case "Level Shift Temp":
                    {
                        // Any nonzero value is written as 1.
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.Level_Shift_Temp[id] == 0, 0, 1));
                        A = md_Aardvark_RALDAREN.I2C(id, 65114, "W", 3, 3, ref x);
                        break;
                    }

                case "Current Source Temp":
                    {
                        // Three bits, 2..0 of 65114, values 0..7.
                        x = md_Declarations.Current_Source_Temp[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65114, "W", 2, 0, ref x);
                        break;
                    }

                case "Rev Diode Temp Enable":
                    {
                        // Bit 7 of 65114, the top bit above the temperature-resolution field.
                        x = md_Declarations.Rev_diode_temp[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65114, "W", 7, 7, ref x);
                        break;
                    }

                case "DOSA Enable":
                    {
                        // Bit 4 of 65114, between Level Shift Temp at bit 3 and Temp Resolution at
                        // 6..5.
                        x = md_Declarations.DOSA_Enable[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65114, "W", 4, 4, ref x);
                        break;
                    }

                case "Low_temp_thres":
                    {
                        // Only row 0 is sent, into the three bits 6..4 of 65122.
                        x = md_Declarations.Low_temp_thres[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65122, "W", 6, 4, ref x);
                        break;
                    }

                case "Temp_hyst":
                    {
                        // Only row 0 is sent, into bits 3..2 of 65122, values 0..3.
                        x = md_Declarations.Temp_hyst[0, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65122, "W", 3, 2, ref x);
                        break;
                    }

                case "IIN_FAST_OC_FAULT_LIMIT":
                    {
                        // Row 1 is rounded and written to the single bit 2 of 65068, so only 0 or
                        // 1 map cleanly.
                        x = (int)Math.Round((double)md_Declarations.IIN_FAST_OC_FAULT_LIMIT[1, id]);
                        A = md_Aardvark_RALDAREN.I2C(id, 65068, "W", 2, 2, ref x);
                        break;
                    }

                case "IIN_OC_FAULT_LIMIT":
                    {
                        // For example, 10 with an exponent of −4 gives 160 in bits 10..0 of
                        // register 91. Its exponent is sent by IIN_LIMITS_EXP.
                        md_Declarations.IIN_OC_FAULT_LIMIT[1, id] = (float)(md_Declarations.IIN_OC_FAULT_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.IIN_OC_FAULT_LIMIT[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.IIN_OC_FAULT_LIMIT[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 91, "W", 10, 0, ref x);
                        break;
                    }

                case "CS1 F Blanking":
                    {
                        // Register 65102 holds CS1 F Timeout in 2..0, CS1 F Bypass in 3 and this
                        // three-bit field in 6..4.
                        x = md_Declarations.CS1_F_Blanking[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65102, "W", 6, 4, ref x);
                        break;
                    }

                case "CS1 F Timeout":
                    {
                        x = md_Declarations.CS1_F_Timeout[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65102, "W", 2, 0, ref x);
                        break;
                    }

                case "CS1 F Bypass":
                    {
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.CS1_F_Bypass[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65102, "W", 3, 3, ref x);
                        break;
                    }

                case "VSB Enable":
                    {
                        // Changing these loop settings is followed by a write of 1 to a bit of
                        // register 65024. The Go cases show that register as the trigger that
                        // applies written values, so the new setting takes effect.
                        x = Conversions.ToInteger(Interaction.IIf(!md_Declarations.VSB_Enable[id], 0, 1));
                        // Bit 6 of 65061. The negated test writes 1 for true, the same as the
                        // other flag cases.
                        A = md_Aardvark_RALDAREN.I2C(id, 65061, "W", 6, 6, ref x);
                        int regVal = 1;
                        // regVal is a separate variable, so the trigger write does not disturb x.
                        // Bit 4 of 65024 is the same bit that VSB Gain sets after its change.
                        A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 4, 4, ref regVal);
                        break;
                    }

                case "VSB Edge":
                    {
                        // The index selects a 4-bit pattern. Its bits are spread one per register
                        // into bit 0 of 65037, 65039, 65041 and 65043. For example, index 0 gives
                        // 3, so the first two registers get 1. An index outside 0..5 leaves the
                        // pattern at 0.
                        if (md_Declarations.VSB_Edge[id] == 0)
                        {
                            fVal = 3;
                        }
                        if (md_Declarations.VSB_Edge[id] == 1)
                        {
                            fVal = 5;
                        }
                        if (md_Declarations.VSB_Edge[id] == 2)
                        {
                            fVal = 9;
                        }
                        if (md_Declarations.VSB_Edge[id] == 3)
                        {
                            fVal = 6;
                        }
                        if (md_Declarations.VSB_Edge[id] == 4)
                        {
                            fVal = 10;
                        }
                        if (md_Declarations.VSB_Edge[id] == 5)
                        {
                            fVal = 12;
                        }

                        for (h = 0; h <= 3; h++)
                            y[h] =(int)Math.Round((double)((fVal & (long)Math.Round(Math.Pow(2.0, h))) / Math.Pow(2.0, h)));
                        x = y[0];
                        A = md_Aardvark_RALDAREN.I2C(id, 65037, "W", 0, 0, ref x)  ;
                        x = y[1];
                        A = md_Aardvark_RALDAREN.I2C(id, 65039, "W", 0, 0, ref x)  ;
                        x = y[2];
                        A = md_Aardvark_RALDAREN.I2C(id, 65041, "W", 0, 0, ref x)  ;
                        x = y[3];
                        A = md_Aardvark_RALDAREN.I2C(id, 65043, "W", 0, 0, ref x)  ;
                        break;
                    }

                case "VSB Reserved":
                    {
                        // Both writes clear fixed fields of 65061, bit 5 and bits 3..2, without
                        // consulting stored values.
                        x = 0;
                        A = md_Aardvark_RALDAREN.I2C(id, 65061, "W", 5, 5, ref x);
                        x = 0;
                        A = md_Aardvark_RALDAREN.I2C(id, 65061, "W", 3, 2, ref x);
                        break;
                    }

                case "DLL Disable":
                    {
                        // Writes a fixed 1 to bit 6 of 65231. No stored value is consulted, so
                        // this case only ever sets the bit.
                        x = 1;
                        A = md_Aardvark_RALDAREN.I2C(id, 65231, "W", 6, 6, ref x);
                        break;
                    }

                case "VSB Gain":
                    {
                        // Two bits, 1..0 of 65061. Like VSB Enable, it is followed by a 1 in bit 4
                        // of 65024.
                        x = md_Declarations.VSB_Gain[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65061, "W", 1, 0, ref x);
                        int regVal = 1;
                        A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 4, 4, ref regVal);
                        break;
                    }

                case "VSB2 Enable":
                    {
                        // Bit 3 of 65061, taken from a boolean as 1 or 0.
                        x = Conversions.ToInteger(Interaction.IIf(md_Declarations.VSB2_Enable[id], 1, 0));
                        A = md_Aardvark_RALDAREN.I2C(id, 65061, "W", 3, 3, ref x);
                        break;
                    }

                case "VIN_OV_FAULT_LIMIT":
                    {
                        // For example, 60 with an exponent of −3 gives 480, written to bits 10..0
                        // of register 85.
                        md_Declarations.VIN_OV_FAULT_LIMIT[1, id] = (float)(md_Declarations.VIN_OV_FAULT_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.VIN_OV_FAULT_LIMIT[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_OV_FAULT_LIMIT[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 85, "W", 10, 0, ref x);
                        break;
                    }

                case "VIN_UV_FAULT_LIMIT":
                    {
                        // Same path to register 89. With exponent −3, 8 gives 64.
                        md_Declarations.VIN_UV_FAULT_LIMIT[1, id] = (float)(md_Declarations.VIN_UV_FAULT_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.VIN_UV_FAULT_LIMIT[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_UV_FAULT_LIMIT[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 89, "W", 10, 0, ref x);
                        break;
                    }

                case "VIN_ON":
                    {
                        // For example, 9 with an exponent of −4 gives 144, into register 53.
                        md_Declarations.VIN_ON[1, id] = (float)(md_Declarations.VIN_ON[2, id] / Math.Pow(2d, (double)md_Declarations.VIN_ON[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_ON[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 53, "W", 10, 0, ref x);
                        break;
                    }

                case "VIN_OFF":
                    {
                        // Same path to register 54. With exponent −2, 8.5 gives 34.
                        md_Declarations.VIN_OFF[1, id] = (float)(md_Declarations.VIN_OFF[2, id] / Math.Pow(2d, (double)md_Declarations.VIN_OFF[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.VIN_OFF[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 54, "W", 10, 0, ref x);
                        break;
                    }

                case "POUT_OP_FAULT_LIMIT":
                    {
                        // With exponent 0 the mantissa equals the value, so 300 is written as 300
                        // to bits 10..0 of register 104.
                        md_Declarations.POUT_OP_FAULT_LIMIT[1, id] = (float)(md_Declarations.POUT_OP_FAULT_LIMIT[2, id] / Math.Pow(2d, (double)md_Declarations.POUT_OP_FAULT_LIMIT[0, id]));
                        x = (int)Math.Round((double)md_Conversion.Compliment("R", md_Declarations.POUT_OP_FAULT_LIMIT[1, id], 11));
                        A = md_Aardvark_RALDAREN.I2C(id, 104, "W", 10, 0, ref x);
                        break;
                    }

                case "Blank During Soft Start":
                    {
                        x = 0;
                        for (h = 0; h <= 15; h++)
                            x = (int)Math.Round((double)(x + md_Declarations.Blank_SStr[h, id] * Math.Pow(2.0, h)));
                        A = md_Aardvark_RALDAREN.I2C(id, 65094, "W", 15, 0, ref x);
                        break;
                    }

                case "TON_RISE":
                    {
                        // The stored count goes straight into the 11-bit field 10..0 of register
                        // 97, values 0..2047, with no exponent step.
                        x = md_Declarations.TONRISE[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 97, "W", 10, 0, ref x);
                        break;
                    }

                case "TON_DELAY":
                    {
                        // Same 11-bit field, register 96.
                        x = md_Declarations.TONDELAY[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 96, "W", 10, 0, ref x);
                        break;
                    }

                case "TON_MAX_FAULT":
                    {
                        // Same 11-bit field, register 98. The TOFF cases use 100..102 in the
                        // matching order.
                        x = md_Declarations.TONMAX_FAULT[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 98, "W", 10, 0, ref x);
                        break;
                    }

                case "SSr_Precharge":
                    {
                        // Register 65105 holds SSr_Precharge at bit 0, SSr_DisLLFilter at 1,
                        // SSr_ForceSSFilter at 2, SSr_SRPhaseSpeed at 5..3, SSt_VoltOther at 6 and
                        // SSt_Current at 7.
                        x = md_Declarations.SSr_Precharge[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65105, "W", 0, 0, ref x);
                        break;
                    }

                case "SSr_DisLLFilter":
                    {
                        x = md_Declarations.SSr_DisLLFilter[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65105, "W", 1, 1, ref x);
                        break;
                    }

                case "SSr_ForceSSFilter":
                    {
                        x = md_Declarations.SSr_ForceSSFilter[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65105, "W", 2, 2, ref x);
                        break;
                    }

                case "SSr_VSB":
                    {
                        // The SSr_DisVSB value feeds bit 4 of 65061, between the VSB Reserved bit
                        // 5 and bits 3..2.
                        x = md_Declarations.SSr_DisVSB[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65061, "W", 4, 4, ref x);
                        break;
                    }

                case "SSr_FF":
                    {
                        // Bit 3 of 65065, above FF Enable at bit 2.
                        x = md_Declarations.SSr_DisFF[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65065, "W", 3, 3, ref x);
                        break;
                    }

                case "SSr_BSR":
                    {
                        // Bit 0 of 65119, below LLM in 3..1.
                        x = md_Declarations.SSr_BSR[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65119, "W", 0, 0, ref x);
                        break;
                    }

                case "Blank During Soft Stop":
                    {
                        x = 0;
                        for (h = 0; h <= 15; h++)
                            x = (int)Math.Round((double)(x + md_Declarations.Blank_SStp[h, id] * Math.Pow(2.0, h)));
                        A = md_Aardvark_RALDAREN.I2C(id, 65095, "W", 15, 0, ref x);
                        break;
                    }

                case "TOFF_FALL":
                    {
                        // The stored count goes into bits 10..0 of register 101, mirroring
                        // TON_RISE at 97.
                        x = md_Declarations.TOFFFALL[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 101, "W", 10, 0, ref x);
                        break;
                    }

                case "TOFF_DELAY":
                    {
                        // Register 100 mirrors TON_DELAY at 96.
                        x = md_Declarations.TOFFNDELAY[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 100, "W", 10, 0, ref x);
                        break;
                    }

                case "TOFF_MAX_FAULT":
                    {
                        // Register 102 mirrors TON_MAX_FAULT at 98.
                        x = md_Declarations.TOFFMAX_FAULT[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 102, "W", 10, 0, ref x);
                        break;
                    }

                case "SSt_VoltOther":
                    {
                        x = md_Declarations.SSt_VoltOther[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65105, "W", 6, 6, ref x);
                        break;
                    }

                case "SSt_Current":
                    {
                        x = md_Declarations.SSt_Current[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65105, "W", 7, 7, ref x);
                        break;
                    }

                case "SSt_SR":
                    {
                        x = md_Declarations.SSt_SR[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65100, "W", 0, 0, ref x);
                        break;
                    }

                case "SSr_SRPhaseSpeed":
                    {
                        x = md_Declarations.SSr_SRPhaseSpeed[id];
                        // Three bits, 5..3 of 65105, values 0..7.
                        A = md_Aardvark_RALDAREN.I2C(id, 65105, "W", 5, 3, ref x);
                        break;
                    }

                case "GPIO 1 Func":
                    {
                        // GPIO_Func rows 0..3 fill four nibbles: rows 0 and 1 take 3..0 and 7..4
                        // of 65089, and rows 2 and 3 take the same halves of 65090. Each row must
                        // fit in 0..15.
                        x = md_Declarations.GPIO_Func[0, id];
                        A =md_Aardvark_RALDAREN.I2C(id, 65089, "W", 3, 0, ref x);
                        break;
                    }

                case "GPIO 2 Func":
                    {
                        x = md_Declarations.GPIO_Func[1, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65089, "W", 7, 4, ref x) ;
                        break;
                    }

                case "GPIO 3 Func":
                    {
                        x = md_Declarations.GPIO_Func[2, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65090, "W", 3, 0, ref x)  ;
                        break;
                    }

                case "GPIO 4 Func":
                    {
                        x = md_Declarations.GPIO_Func[3, id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65090, "W", 7, 4, ref x) ;
                        break;
                    }

                case "GPIO_IO_Pol":
                    {
                        for (h = 0; h <= 3; h++)
                        {
                            // The direction bit is inverted: an IO value of 1 writes 0. Direction
                            // takes the even bits and polarity the odd bits.
                            z[h * 2] = Conversions.ToInteger(Interaction.IIf(md_Declarations.GPIO_IO[h, id] == 1, 0, 1));
                            z[h * 2 + 1] = md_Declarations.GPIO_Pol[h, id];
                            // do not swap index order
                        }

                        x = 0;
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + z[h] * Math.Pow(2.0, h)));
                        A = md_Aardvark_RALDAREN.I2C(id, 65088, "W", 7, 0, ref x) ;

                        break;
                    }

                case "snub":
                    {
                        // Two bits, 7..6 of 65124, above Snubber Delay in 5..0.
                        x = md_Declarations.snub[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65124, "W", 7, 6, ref x);
                        break;
                    }

                case "Snubber On":
                    {
                        // The on-time is written as the full byte of 65123, values 0..255.
                        x = md_Declarations.snub_on_time[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65123, "W", 7, 0, ref x);
                        break;
                    }

                case "Snubber Delay":
                    {
                        x = md_Declarations.snub_delay[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65124, "W", 5, 0, ref x);
                        break;
                    }

                case "PGOOD1 IP":
                    {
                        for (h = 0; h <= 15; h++)
                            x =(int)Math.Round((double)(x + md_Declarations.PGOOD1_IP[h, id] * Math.Pow(2.0, h)));
                        A = md_Aardvark_RALDAREN.I2C(id, 65092, "W", 15, 0, ref x) ;
                        break;
                    }

                case "PGOOD2 IP":
                    {
                        for (h = 0; h <= 15; h++)
                            x =(int)Math.Round((double)(x + md_Declarations.PGOOD2_IP[h, id] * Math.Pow(2.0, h)));
                        A = md_Aardvark_RALDAREN.I2C(id, 65093, "W", 15, 0, ref x) ;
                        break;
                    }

                case "PGOOD1 ON Deb":
                    {
                        // Register 65091 holds PGOOD1 ON at 1..0, PGOOD1 OFF at 3..2, PGOOD2 ON at
                        // 5..4 and PGOOD2 OFF at 7..6.
                        x = md_Declarations.PGOOD1_ON_Deb[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65091, "W", 1, 0, ref x);
                        break;
                    }

                case "PGOOD2 ON Deb":
                    {
                        x = md_Declarations.PGOOD2_ON_Deb[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65091, "W", 5, 4, ref x);
                        break;
                    }

                case "PGOOD1 OFF Deb":
                    {
                        x = md_Declarations.PGOOD1_OFF_Deb[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65091, "W", 3, 2, ref x);
                        break;
                    }

                case "PGOOD2 OFF Deb":
                    {
                        x = md_Declarations.PGOOD2_OFF_Deb[id];
                        A = md_Aardvark_RALDAREN.I2C(id, 65091, "W", 7, 6, ref x);
                        break;
                    }

                case "SMBALERT":
                    {
                        // Each write to register 27 carries the mask byte in the high byte and a
                        // selector code in the low byte. Each word is also stored in SMB_Val.
                        // Later groups build the mask from individual flags, where z[i] becomes
                        // bit i.
                        x = md_Declarations.SMB1_IP[0, id] * 128 * 256 + 120;
                        md_Declarations.SMB_Val[0, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x);
                        // SMB2_IP[16] lands in bit 0 of the mask byte. A value of 1 gives 256 +
                        // 121 = 377.
                        x = md_Declarations.SMB2_IP[16, id] * 256 + 121;
                        md_Declarations.SMB_Val[1, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x);

                        x = 0;
                        // z is reused across groups and cleared first, so bits from the previous
                        // group do not carry over. Positions not assigned stay 0.
                        Array.Clear(z, 0, 8);
                        z[7] = md_Declarations.SMB1_IP[15, id];
                        z[6] = md_Declarations.SMB1_IP[14, id];
                        z[5] = md_Declarations.SMB1_IP[13, id];
                        z[4] = md_Declarations.SMB1_IP[12, id];
                        z[3] = md_Declarations.SMB1_IP[11, id];
                        z[2] = md_Declarations.SMB1_IP[10, id];
                        z[1] = md_Declarations.SMB1_IP[9, id];
                        for (h = 0; h <= 7; h++)
                            x =(int)Math.Round((double)(x + z[h] * Math.Pow(2.0, h)));
                        // The mask byte is shifted up by multiplying by 256 before the code is
                        // added. Bit 0 is never set in this group, so with all seven flags set the
                        // word is 254 × 256 + 122 = 65146.
                        x = x * 256 + 122;
                        md_Declarations.SMB_Val[2, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x) ;

                        x = 0;
                        Array.Clear(z, 0, 8);
                        z[7] = md_Declarations.SMB1_IP[8, id]; // 'MFR_ALERT_MASK
                        z[6] = md_Declarations.SMB1_IP[7, id]; // 'HWStop_ALERT_MASK_2
                        z[5] = md_Declarations.SMB1_IP[6, id]; // 'HWStop_ALERT_MASK_1
                        z[4] = md_Declarations.SMB1_IP[5, id]; // 'IIN_OC_ALERT_MASK
                        z[3] = md_Declarations.SMB1_IP[4, id]; // 'POUT_OP_ALERT_MASK
                        z[1] = md_Declarations.SMB1_IP[3, id]; // 'VIN_ALERT_MASK
                        for (h = 0; h <= 7; h++)
                            x =(int)Math.Round((double)(x + z[h] * Math.Pow(2.0, h)));
                        // Bits 2 and 0 stay 0 in this byte. If only SMB1_IP[8] is set, z[7] alone
                        // gives 128 × 256 + 123 = 32891.
                        x = x * 256 + 123;
                        md_Declarations.SMB_Val[3, id] = x;
                        A= md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x);

                        x = 0;
                        Array.Clear(z, 0, 8);
                        z[7] = md_Declarations.SMB1_IP[2, id]; // 'TON_MAX_ALERT_MASK
                        z[6] = md_Declarations.SMB1_IP[1, id]; // 'IOUT_OC_ALERT_MASK
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + z[h] * Math.Pow(2.0, h)));
                        // Only bits 7 and 6 can be set. Both set give 192 × 256 + 125 = 49277.
                        // Code 125 is sent before 126 and 124.
                        x = x * 256 + 125;
                        md_Declarations.SMB_Val[4, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x) ;

                        x = 0;
                        Array.Clear(z, 0, 8);
                        z[7] = md_Declarations.SMB2_IP[15, id]; // 'VIN_OFF_ALERT_MASK
                        z[6] = md_Declarations.SMB2_IP[14, id]; // 'DT_ALERT_MASK
                        z[5] = md_Declarations.SMB2_IP[13, id]; // 'VDDQ_OV_ALERT_MASK
                        z[1] = md_Declarations.SMB2_IP[12, id]; // 'VDDQ_UV_ALERT_MASK
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + z[h] * Math.Pow(2.0, h)));
                        // This group sets bits 7, 6, 5 and 1 from SMB2_IP[15..12] and is stored at
                        // index 5.
                        x = x * 256 + 126;
                        md_Declarations.SMB_Val[5, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x) ;

                        x = 0;
                        Array.Clear(z, 0, 8);
                        z[7] = md_Declarations.SMB2_IP[11, id]; // 'CBC_ALERT_MASK
                        z[4] = md_Declarations.SMB2_IP[10, id]; // 'UVLO_ALERT_MASK
                        z[3] = md_Declarations.SMB2_IP[9, id]; // 'PWMD_ALERT_MASK
                        z[2] = md_Declarations.SMB2_IP[8, id]; // 'VSBE_ALERT_MASK
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + z[h] * Math.Pow(2.0, h)));
                        // Code 124 is sent after 126 and is stored at index 6. SMB_Val indices
                        // follow send order, not code order.
                        x = x * 256 + 124;
                        md_Declarations.SMB_Val[6, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x) ;

                        x = 0;
                        Array.Clear(z, 0, 8);
                        z[7] = md_Declarations.SMB2_IP[7, id]; // 'IOUT_UC_ALERT_MASK
                        z[6] = md_Declarations.SMB2_IP[6, id]; // 'TOFF_MAX_ALERT_MASK
                        z[5] = md_Declarations.SMB2_IP[5, id]; // 'GPIO_ALERT_MASK
                        z[4] = md_Declarations.SMB2_IP[4, id]; // 'VIN_ON_ALERT_MASK
                        z[3] = md_Declarations.SMB2_IP[3, id]; // 'MSD_ALERT_MASK
                        z[2] = md_Declarations.SMB2_IP[2, id]; // 'VSBS_ALERT_MASK
                        z[1] = md_Declarations.SMB2_IP[1, id]; // 'ICRIT_OC_ALERT_MASK
                        z[0] = md_Declarations.SMB2_IP[0, id]; // 'ACBTHLD_ALERT_MASK
                        for (h = 0; h <= 7; h++)
                            x = (int)Math.Round((double)(x + z[h] * Math.Pow(2.0, h)));
                        // The last group fills all eight bits. With every flag set the word is 255
                        // × 256 + 128 = 65408.
                        x = x * 256 + 128;
                        md_Declarations.SMB_Val[7, id] = x;
                        A = md_Aardvark_RALDAREN.I2C(id, 27, "W", 15, 0, ref x) ;

                        break;
                    }

                case "Disable F":
                    {
                        for (h = 0; h <= 7; h++)
                        {
                            // x begins at its initial 0, and flag h adds 2^h, so flags 0 and 7
                            // give 129. 65088 is also written in full by GPIO_IO_Pol, so the later
                            // of the two calls decides all eight bits.
                            n = Conversions.ToInteger(Interaction.IIf(md_Declarations.Disable_F[h, id], 1, 0));
                            x = (int)Math.Round((double)(x + n * Math.Pow(2.0, h)));
                        }

                        A = md_Aardvark_RALDAREN.I2C(id, 65088, "W", 7, 0, ref x) ;
                        break;
                    }

                case "Clear Flags":
                    {
                        x = 0;
                        // "S" sends a bare command with no data; x is passed only to satisfy the
                        // signature.
                        A = md_Aardvark_RALDAREN.I2C(id, 3, "S", 7, 0, ref x);
                        break;
                    }

                // Names not found above are looked up in this nested switch, and then in the
                // deeper ones. A name must appear in only one level, because the first match wins.
                default:
                    {
                        // Matching uses the same exact string compare as the outer switch. For
                        // example, "Sync" above and "Sync_E" here are different names that write
                        // different registers.
                        switch (Cntrl_Indi ?? "")
                        {
                            case "PSON Pol":
                                {
                                    // Register 65197 holds PSON Pol at bit 0, Gate Pol at 1,
                                    // Flagin Pol at 2, PGood Neglect at 3 and the PGood Deb value
                                    // at 5..4 and 7..6.
                                    x = md_Declarations.PSON_Pol[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65197, "W", 0, 0, ref x) ;
                                    break;
                                }

                            case "PSON SWS":
                                {
                                    // Register 65196 holds Force SSF at bit 0, Dis LLM SS at 1,
                                    // Soft Stop Ramp Rate at 2, PSON Delay at 4..3, PSON SWS at 5
                                    // and PSON Type at 7..6.
                                    x = md_Declarations.PSON_SWS[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65196, "W", 5, 5, ref x) ;
                                    break;
                                }

                            case "PSON Type":
                                {
                                    x = md_Declarations.PSON_Type[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65196, "W", 7, 6, ref x) ;
                                    break;
                                }

                            case "PSON Delay":
                                {
                                    x = md_Declarations.PSON_Delay[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65196, "W", 4, 3, ref x) ;
                                    break;
                                }

                            case "Overshoot Protection":
                                {
                                    // Bit 7 of 65098, followed by a 1 in bit 3 of 65024. regVal0
                                    // keeps that trigger value apart from x.
                                    x = md_Declarations.OS_Protect_dis[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65098, "W", 7, 7, ref x);
                                    int regVal0 = 1;
                                    A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 3, 3, ref regVal0);
                                    break;
                                }

                            case "Overshoot Protection Speed":
                                {
                                    // Bit 6 of 65098, with no trigger write, unlike the Overshoot
                                    // Protection case.
                                    x = md_Declarations.OS_protect_speed[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65098, "W", 6, 6, ref x) ;
                                    break;
                                }

                            case "Slew_Rate":
                                {
                                    // Two bits, 5..4 of 65117. CC Mode Thresholds uses bits 3..0
                                    // of the same register.
                                    x = md_Declarations.slew_rate[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65117, "W", 5, 4, ref x) ;
                                    break;
                                }

                            case "Write_protect":
                                {
                                    // write_protect is cast to int and written to the three bits
                                    // 7..5 of register 16, values 0..7.
                                    x = (int)md_Declarations.write_protect[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 16, "W", 7, 5, ref x)  ;
                                    break;
                                }

                            case "RTD Trim":
                                {
                                    // Negative trims are stored as 63 minus the value, so −5
                                    // becomes 68. The same scheme with 127, 255, 31 or 15 is used by
                                    // the other trim cases below.
                                    if (!(md_Declarations.RTD_Trim[id] < 0))
                                    {
                                        x = md_Declarations.RTD_Trim[id];
                                    }
                                    else
                                    {
                                        x = 63 - md_Declarations.RTD_Trim[id];
                                    }

                                    A = md_Aardvark_RALDAREN.I2C(id, 65195, "W", 7, 0, ref x) ;
                                    break;
                                }

                            case "RTDI Trim":
                                {
                                    if (!(md_Declarations.RTDI_Trim[id] < 0))
                                    {
                                        x = md_Declarations.RTDI_Trim[id];
                                    }
                                    else
                                    {
                                        // Negative values use 15 minus the value, so −3 becomes 18
                                        // in the six-bit field 5..0.
                                        x = 15 - md_Declarations.RTDI_Trim[id];
                                    }

                                    A = md_Aardvark_RALDAREN.I2C(id, 65169, "W", 5, 0, ref x) ;
                                    break;
                                }

                            case "RTDO Trim":
                                {
                                    if (!(md_Declarations.RTDO_Trim[id] < 0))
                                    {
                                        x = md_Declarations.RTDO_Trim[id];
                                    }
                                    else
                                    {
                                        // Negative values use 255 minus the value, so −10 becomes
                                        // 265. The split below then sends 9 to 65184 and 1 to
                                        // 65180.
                                        x = 255 - md_Declarations.RTDO_Trim[id];
                                    }

                                    fVal = x;

                                    // The trim is split across two registers: the low byte goes to
                                    // 65184, and bits 11..8 go to the low two bits of 65180. For
                                    // example, 300 gives 44 and 1.
                                    x = fVal & 255;
                                    A = md_Aardvark_RALDAREN.I2C(id, 65184, "W", 7, 0, ref x)  ;
                                    x =(int)Math.Round((double)((fVal & 3840) / 256d));
                                    A = md_Aardvark_RALDAREN.I2C(id, 65180, "W", 1, 0, ref x) ;
                                    break;
                                }

                            case "OTP Thresh":
                                {
                                    // The threshold is written as the full byte of 65199.
                                    x = md_Declarations.OTP_Thresh[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65199, "W", 7, 0, ref x)  ;
                                    break;
                                }

                            case "Soft Start Ramp Rate":
                                {
                                    // Register 65247 holds Soft Start Gain in 1..0, SS PC at 4 and
                                    // this three-bit ramp rate in 7..5.
                                    x = md_Declarations.SSRR[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65247, "W", 7, 5, ref x)  ;
                                    break;
                                }

                            case "SS PC":
                                {
                                    // The stored array LLPFG feeds the SS PC bit, bit 4 of 65247.
                                    x = md_Declarations.LLPFG[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65247, "W", 4, 4, ref x)  ;
                                    break;
                                }

                            case "Dis LLM SS":
                                {
                                    // The CCMSS value goes to bit 1 of 65196.
                                    x = md_Declarations.CCMSS[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65196, "W", 1, 1, ref x) ;
                                    break;
                                }

                            case "Soft Trans":
                                {
                                    // The AUTOLPF value goes to bit 2 of 65091.
                                    x = md_Declarations.AUTOLPF[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65091, "W", 2, 2, ref x)  ;
                                    break;
                                }

                            case "Trans Speed":
                                {
                                    // Two bits, 1..0 of 65091, values 0..3.
                                    x = md_Declarations.TS[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65091, "W", 1, 0, ref x) ;
                                    break;
                                }

                            case "HFADC":
                                {
                                    // Three bits, 5..3 of 65098, between FTE at bit 2 and the
                                    // overshoot speed at bit 6.
                                    x = md_Declarations.HFADC[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65098, "W", 5, 3, ref x) ;
                                    // Here the whole trigger register is written with 255, the
                                    // same value as Go All.
                                    int regVal1 = 255;
                                    A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 7, 0, ref regVal1);
                                    break;
                                }

                            case "Force SSF":
                                {
                                    // The FSSF value goes to bit 0 of 65196.
                                    x = md_Declarations.FSSF[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65196, "W", 0, 0, ref x)  ;
                                    break;
                                }

                            case "Soft Stop Ramp Rate":
                                {
                                    // The SSTRR value goes to bit 2 of 65196.
                                    x = md_Declarations.SSTRR[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65196, "W", 2, 2, ref x)  ;
                                    break;
                                }

                            case "Soft Start Gain":
                                {
                                    // The SSFS value goes to bits 1..0 of 65247.
                                    x = md_Declarations.SSFS[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65247, "W", 1, 0, ref x) ;
                                    break;
                                }

                            case "SR Soft Start Enable":
                                {
                                    // Bit 0 of 65045, the SR1 rise-edge register, whose edge time
                                    // occupies 15..4.
                                    x = md_Declarations.SRSSE[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65045, "W", 0, 0, ref x) ;
                                    break;
                                }

                            case "SR Soft Start Always":
                                {
                                    // Bit 1 of 65045, next to SR Soft Start Enable.
                                    x = md_Declarations.SRSSA[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65045, "W", 1, 1, ref x)  ;
                                    break;
                                }

                            case "VS Blank":
                                {
                                    // The VSB value goes to bit 4 of 65060.
                                    x = md_Declarations.VSB[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65060, "W", 4, 4, ref x)  ;
                                    break;
                                }

                            case "PGood Deb":
                                {
                                    // The same PGD value is written to both two-bit fields.
                                    x = md_Declarations.PGD[id];
                                    // x is reloaded before the second call, so the second field
                                    // gets PGD itself and not whatever x holds after the first
                                    // transfer.
                                    A = md_Aardvark_RALDAREN.I2C(id, 65197, "W", 7, 6, ref x) ;
                                    x = md_Declarations.PGD[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65197, "W", 5, 4, ref x) ;
                                    break;
                                }

                            case "PGood Neglect":
                                {
                                    // The PGN value goes to bit 3 of 65197.
                                    x = md_Declarations.PGN[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65197, "W", 3, 3, ref x) ;
                                    break;
                                }

                            case "VS3 Regul":
                                {
                                    // Bit 2 of 65203, between VS3 OVP Limit at 7..3 and VS3 OVP
                                    // Debounce at 1..0.
                                    x = md_Declarations.VS3_Regul[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65203, "W", 2, 2, ref x) ;
                                    break;
                                }

                            case "MXFreq":
                                {
                                    // The stored register value goes in whole to 65222. MNFreq
                                    // below uses 65218.
                                    x = md_Declarations.MXFreq_Reg[id];
                                    A =md_Aardvark_RALDAREN.I2C(id, 65222, "W", 7, 0, ref x) ;
                                    break;
                                }

                            case "MNFreq":
                                {
                                    x = md_Declarations.MNFreq_Reg[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65218, "W", 7, 0, ref x)  ;
                                    break;
                                }

                            case "Burst Mode":
                                {
                                    // Burst_Mode rows are not in bit order: row 2 goes to bit 7,
                                    // row 0 to bit 6 and row 1 to the six bits 5..0.
                                    x = md_Declarations.Burst_Mode[2, id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65226, "W", 7, 7, ref x) ;
                                    x = md_Declarations.Burst_Mode[0, id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65226, "W", 6, 6, ref x);
                                    x = md_Declarations.Burst_Mode[1, id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65226, "W", 5, 0, ref x) ;
                                    break;
                                }

                            case "Res_Mode":
                                {
                                    // True sets all six bits of the field (63); false clears them.
                                    x = Conversions.ToInteger(Interaction.IIf(md_Declarations.Res_Mode[id], 63, 0));
                                    A = md_Aardvark_RALDAREN.I2C(id, 65216, "W", 5, 0, ref x) ;
                                    break;
                                }

                            case "Test Mode":
                                {
                                    // The writes to 65272 run in this order, before the write to
                                    // 65268.
                                    x = 2;
                                    A= md_Aardvark_RALDAREN.I2C(id, 65272, "W", 7, 0, ref x);
                                    x = 1;
                                    A= md_Aardvark_RALDAREN.I2C(id, 65272, "W", 7, 0, ref x);
                                    x = 8;
                                    A= md_Aardvark_RALDAREN.I2C(id, 65268, "W", 7, 0, ref x);
                                    break;
                                }

                            case "Test Mode 30mv":
                                {
                                    x = 4181;
                                    A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x) ;
                                    x = 1;
                                    A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x) ;
                                    x = 4;
                                    // Only the middle write carries the setting, the value 4 to
                                    // 65236, and it is sent while test mode is open.
                                    A = md_Aardvark_RALDAREN.I2C(id, 65236, "W", 7, 0, ref x) ;
                                    // Test mode is unlocked, the setting is written, and then test
                                    // mode is closed with the same code followed by 0.
                                    x = 4181;
                                    A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x) ;
                                    x = 0;
                                    A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x) ;
                                    break;
                                }

                            case "ADC_Trim_fpga":
                                {
                                    // The values come from a single array shared by all devices,
                                    // not from the per-device id slot.
                                    x = md_Declarations.ADC_trim_FPGA[0];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65237, "W", 7, 0, ref x) ;
                                    x = md_Declarations.ADC_trim_FPGA[1];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65238, "W", 7, 0, ref x) ;
                                    break;
                                }
                            case "Unlock":
                                {
                                    x = 255;
                                    // The same value is written twice in a row.
                                    A = md_Aardvark_RALDAREN.I2C(id, 214, "W", 7, 0, ref x) ;
                                    A = md_Aardvark_RALDAREN.I2C(id, 214, "W", 7, 0, ref x) ;
                                    break;
                                }

                            case "Lock":
                                {
                                    // A single write of 1 to 214 follows the two 255 writes that
                                    // Unlock sends.
                                    x = 1;
                                    A = md_Aardvark_RALDAREN.I2C(id, 214, "W", 7, 0, ref x) ;
                                    break;
                                }

                            case "VS Slew Rate":
                                {
                                    // Bits 2..0 of 65247 take the same VSR value that VOUT_SR
                                    // writes to 65151.
                                    x = md_Declarations.VSR[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65247, "W", 2, 0, ref x) ;
                                    break;
                                }

                            case "HFADCTRIM":
                                {
                                    // Seven bits, 6..0 of 65237. ADC_Trim_fpga writes the full
                                    // byte of this register from its shared array.
                                    x = md_Declarations.HFADCTrim[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65237, "W", 6, 0, ref x) ;
                                    break;
                                }

                            case "Factory":
                                {
                                    // x is not set in this case, so it passes whatever value the
                                    // method started with.
                                    A = md_Aardvark_RALDAREN.I2C(id, 65153, "S", 7, 0, ref x) ;
                                    break;
                                }

                            case "SRXR":
                                {
                                    // Bit 0 of 65044, under the OUTD fall edge in 15..4.
                                    x = md_Declarations.SRXR[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65044, "W", 0, 0, ref x) ;
                                    break;
                                }

                            case "Sync_E":
                                {
                                    // Register 65163 holds Sync_5 at bit 0, Sync_J at 1, Sync_P at
                                    // 3..2 and Sync_E at 6.
                                    x = md_Declarations.Sync_E[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65163, "W", 6, 6, ref x) ;
                                    break;
                                }

                            case "Sync_J":
                                {
                                    x = md_Declarations.Sync_J[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65163, "W", 1, 1, ref x) ;
                                    break;
                                }

                            case "Sync_5":
                                {
                                    x = md_Declarations.Sync_5[id];
                                    A=md_Aardvark_RALDAREN.I2C(id, 65163, "W", 0, 0, ref x);
                                    break;
                                }

                            case "Sync_P":
                                {
                                    x = md_Declarations.Sync_P[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 65163, "W", 3, 2, ref x) ;
                                    break;
                                }

                            case "FF SS":
                                {
                                    // Bit 3 of 65064. FF Gain takes bits 1..0 of the same
                                    // register.
                                    x = md_Declarations.FFSS[id];
                                    A =md_Aardvark_RALDAREN.I2C(id, 65064, "W", 3, 3, ref x);
                                    break;
                                }

                            case "BB_Options":
                                {
                                    // The bb_rec value goes to bits 1..0 of 65096, and max_bb_rec
                                    // to bit 2.
                                    x = md_Declarations.bb_rec[id];
                                    A= md_Aardvark_RALDAREN.I2C(id, 65096, "W", 1, 0, ref x);
                                    break;
                                }

                            case "max_bb_rec":
                                {
                                    x = md_Declarations.max_bb_rec[id];
                                    A= md_Aardvark_RALDAREN.I2C(id, 65096, "W", 2, 2, ref x);
                                    break;
                                }
                            case "Interleave Order":
                                {
                                    // Register 55 holds Interleave Order in 3..0, Group ID in 7..4
                                    // and No in group in 11..8, each four bits.
                                    x = md_Declarations.Interleave_Order[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 55, "W", 3, 0, ref x) ;
                                    break;
                                }
                            case "No in group":
                                {
                                    x = md_Declarations.No_in_group[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 55, "W", 11, 8, ref x);
                                    break;
                                }
                            case "Group ID":
                                {
                                    x = md_Declarations.Group_ID[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 55, "W", 7, 4, ref x);
                                    break;
                                }
                            case "Slave Address":
                                {
                                    // Two bits, 5..4 of register 208, values 0..3.
                                    x = md_Declarations.Slave_address[id];
                                    A = md_Aardvark_RALDAREN.I2C(id, 208, "W", 5, 4, ref x);
                                    break;
                                }

                            default:
                                {
                                    // A third level of lookup for names absent from both outer
                                    // switches.
                                    switch (Cntrl_Indi ?? "")
                                    {
                                        case "PWD":
                                            {
                                                // Register 213 is opened with 4 and three 255
                                                // writes, then command 21 is sent. The delay gives
                                                // the device time before register 213 is set back to
                                                // 1.
                                                x = 4;
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x);
                                                x = 255;
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x);
                                                // These two calls reuse x without reloading it, so
                                                // they send whatever x holds after the previous
                                                // transfer.
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x);
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x);
                                                x = 0;
                                                // 21 is sent as a command with no data, the same
                                                // command Upload EEPROM sends.
                                                A = md_Aardvark_RALDAREN.I2C(id, 21, "S", 7, 0, ref x);
                                                md_Aardvark_RALDAREN.Delay(500);
                                                x = 1;
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x);
                                                break;
                                            }

                                        case "Unlock EEPROM":
                                            {
                                                // Two 255 writes to 213, the same opening PWD uses,
                                                // but no command is sent afterwards. Lock EEPROM
                                                // ends with 1.
                                                x = 255;
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x) ;
                                                x = 255;
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "Lock EEPROM":
                                            {
                                                // Lock EEPROM writes 1 twice to 213, the value PWD
                                                // writes once after its delay.
                                                x = 1;
                                                A= md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x);
                                                x = 1;
                                                A = md_Aardvark_RALDAREN.I2C(id, 213, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "Upload EEPROM":
                                            {
                                                // The delay lets command 21 finish before further
                                                // bus traffic.
                                                x = 0;
                                                A = md_Aardvark_RALDAREN.I2C(id, 21, "S", 7, 0, ref x) ;
                                                md_Aardvark_RALDAREN.Delay(100);
                                                break;
                                            }

                                        case "Test Mode unlock":
                                            {
                                                // These are the same code and follow-up value as the
                                                // first two writes of FPGA Test Mode and Test Mode
                                                // 30mv.
                                                x = 4181; // unlock device
                                                A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x) ;
                                                x = 1;
                                                A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x) ;
                                                break;
                                            }

                                        case "Test Mode lock":
                                            {
                                                // Lock uses the same code followed by 0 instead of
                                                // 1, matching the closing pair in Test Mode 30mv.
                                                x = 4181; // unlock device
                                                A= md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x);
                                                x = 0;
                                                A = md_Aardvark_RALDAREN.I2C(id, 240, "W", 15, 0, ref x) ;
                                                break;
                                            }

                                        case "Share Sense":
                                            {
                                                // Register 65067 holds Share Gain in 2..0, Share
                                                // Sense at 3 and Share Type at 4.
                                                x = md_Declarations.Share_Sense[id];
                                                A= md_Aardvark_RALDAREN.I2C(id, 65067, "W", 3, 3, ref x) ;
                                                break;
                                            }

                                        case "Share Type":
                                            {
                                                x = md_Declarations.Share_Type[id];
                                                A =md_Aardvark_RALDAREN.I2C(id, 65067, "W", 4, 4, ref x);
                                                break;
                                            }

                                        case "Share Gain":
                                            {
                                                x = md_Declarations.Share_Gain[id];
                                                A =md_Aardvark_RALDAREN.I2C(id, 65067, "W", 2, 0, ref x) ;
                                                break;
                                            }
                                        case "Share MSD":
                                            {
                                                // Register 65066 is split in nibbles: Share MSD in
                                                // 3..0 and Share PS in 7..4.
                                                x = md_Declarations.Share_MSD[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65066, "W", 3, 0, ref x);
                                                break;
                                            }

                                        case "Share PS":
                                            {
                                                x = md_Declarations.Share_PS[id];
                                                A= md_Aardvark_RALDAREN.I2C(id, 65066, "W", 7, 4, ref x) ;
                                                break;
                                            }

                                        case "CC Mode Thresholds":
                                            {
                                                // The threshold is written relative to 6. At or
                                                // below 6, 6 minus the value goes into bits 2..0
                                                // with bit 3 cleared. Above 6, the distance goes
                                                // into bits 2..0 with bit 3 set, so 8 gives 2 with
                                                // bit 3 = 1.
                                                if (!(6 - md_Declarations.CC_Mode_Thresholds[id] < 0))
                                                {
                                                    x = 6 - md_Declarations.CC_Mode_Thresholds[id];
                                                    // For example, a threshold of 4 writes 2 to bits
                                                    // 2..0 and clears bit 3. A threshold of exactly 6
                                                    // writes 0 and clears bit 3.
                                                    A = md_Aardvark_RALDAREN.I2C(id, 65117, "W", 2, 0, ref x);
                                                    x = 0;
                                                    A = md_Aardvark_RALDAREN.I2C(id, 65117, "W", 3, 3, ref x);
                                                }
                                                else
                                                {
                                                    // A threshold of 10 gives a distance of 4, written
                                                    // with bit 3 set.
                                                    x = Math.Abs(6 - md_Declarations.CC_Mode_Thresholds[id]);
                                                    A = md_Aardvark_RALDAREN.I2C(id, 65117, "W", 2, 0, ref x);
                                                    x = 1;
                                                    A = md_Aardvark_RALDAREN.I2C(id, 65117, "W", 3, 3, ref x);
                                                }

                                                break;
                                            }

                                        case "FF Enable":
                                            {
                                                // Bit 2 of 65065, then a 1 in bit 5 of 65024. This
                                                // differs from the bit 4 that the VSB cases set.
                                                x = md_Declarations.FF_Enable[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65065, "W", 2, 2, ref x) ;
                                                int regVal = 1;
                                                A = md_Aardvark_RALDAREN.I2C(id, 65024, "W", 5, 5, ref regVal) ;
                                                break;
                                            }

                                        case "VS2 Trim":
                                            {
                                                // Negative values use 127 minus the value, so −5
                                                // becomes 132, written to the full byte of 65209.
                                                if (!(md_Declarations.VS2Trim[id] < 0))
                                                {
                                                    x = md_Declarations.VS2Trim[id];
                                                }
                                                else
                                                {
                                                    x = 127 - md_Declarations.VS2Trim[id];
                                                }

                                                A = md_Aardvark_RALDAREN.I2C(id, 65209, "W", 7, 0, ref x) ;
                                               
                                                break;
                                            }
                                        case "VS1 Trim":
                                            {
                                                // Same mapping, to 65208. VS2 and VS3 use 65209 and
                                                // 65210.
                                                if (!(md_Declarations.VS1Trim[id] < 0))
                                                {
                                                    x = md_Declarations.VS1Trim[id];
                                                }
                                                else
                                                {
                                                    x = 127 - md_Declarations.VS1Trim[id];
                                                }

                                                A = md_Aardvark_RALDAREN.I2C(id, 65208, "W", 7, 0, ref x);
                                               
                                                break;
                                            }

                                        case "VS3 Trim":
                                            {
                                                // Same mapping, to 65210.
                                                if (!(md_Declarations.VS3Trim[id] < 0))
                                                {
                                                    x = md_Declarations.VS3Trim[id];
                                                }
                                                else
                                                {
                                                    x = 127 - md_Declarations.VS3Trim[id];
                                                }

                                                A = md_Aardvark_RALDAREN.I2C(id, 65210, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "OVS":
                                            {
                                                // The stored value goes in whole to 65201.
                                                x = md_Declarations.OVS[id];
                                                A =md_Aardvark_RALDAREN.I2C(id, 65201, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "VS3 OVP Limit":
                                            {
                                                // Five bits, 7..3 of 65203, values 0..31.
                                                x = md_Declarations.VS3OVPLimit[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65203, "W", 7, 3, ref x);
                                                break;
                                            }

                                        case "VS3 OVP Debounce":
                                            {
                                                // Two bits, 1..0 of 65203.
                                                x = md_Declarations.VS3OVPDebounce[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65203, "W", 1, 0, ref x) ;
                                                break;
                                            }

                                        case "VS1 OVP Limit":
                                            {
                                                // Register 65202 has the same layout as 65203: limit
                                                // in 7..3 and debounce in 1..0.
                                                x = md_Declarations.VS1OVPLimit[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65202, "W", 7, 3, ref x) ;
                                                break;
                                            }

                                        case "VS1 OVP Debounce":
                                            {
                                                x = md_Declarations.VS1OVPDebounce[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65202, "W", 1, 0, ref x) ;
                                                break;
                                            }

                                        case "VS1 FOVP Limit":
                                            {
                                                // Six bits, 5..0 of 65070, values 0..63.
                                                x = md_Declarations.VS1FOVPLimit[id];
                                                A =md_Aardvark_RALDAREN.I2C(id, 65070, "W", 5, 0, ref x) ;
                                                break;
                                            }

                                        case "VS1 FOVP Debounce":
                                            {
                                                // Two bits, 7..6 of 65070.
                                                x = md_Declarations.VS1FOVPDebounce[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65070, "W", 7, 6, ref x);
                                                break;
                                            }

                                        case "VS1 UVP Limit":
                                            {
                                                // Seven bits, 6..0 of 65204. Flag SD takes bit 7 of
                                                // the same register.
                                                x = md_Declarations.VS1UVPLimit[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65204, "W", 6, 0, ref x);
                                                break;
                                            }

                                        case "VS3OVP Flag":
                                            {
                                                // These nested flag cases send entries 1 and 2 only,
                                                // entry 1 into a three-bit field and entry 2 into
                                                // the bit just above it. Entry 0 is not sent.
                                                x = md_Declarations.VS3OVP_F[1, id]; // VS3OVP_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65161, "W", 2, 0, ref x) ;
                                                x = md_Declarations.VS3OVP_F[2, id]; // VS3OVP_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65161, "W", 3, 3, ref x) ;
                                                break;
                                            }

                                        case "Reverse Voltage Flag":
                                            {
                                                // Reverse Voltage takes the upper half of 65164,
                                                // 6..4 and 7. Voltage Sense takes the lower half.
                                                x = md_Declarations.Reverse_Voltage_F[1, id]; // Reverse_Voltage_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65164, "W", 6, 4, ref x) ;
                                                x = md_Declarations.Reverse_Voltage_F[2, id]; // Reverse_Voltage_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65164, "W", 7, 7, ref x);
                                                break;
                                            }

                                        case "VS1OVP Flag":
                                            {
                                                // VS1OVP takes the upper half of 65162. Flagin takes
                                                // 2..0 and 3.
                                                x = md_Declarations.VS1OVP_F[1, id]; // VS1OVP_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65162, "W", 6, 4, ref x) ;
                                                x = md_Declarations.VS1OVP_F[2, id]; // VS1OVP_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65162, "W", 7, 7, ref x) ;
                                                break;
                                            }

                                        case "VS1UVP Flag":
                                            {
                                                // VS1UVP takes the lower half of 65163, 2..0 and 3.
                                                // OTP takes the upper half.
                                                x = md_Declarations.VS1UVP_F[1, id]; // VS1UVP_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65163, "W", 2, 0, ref x) ;
                                                x = md_Declarations.VS1UVP_F[2, id]; // VS1UVP_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65163, "W", 3, 3, ref x) ;
                                                break;
                                            }

                                        case "Reg Aux":
                                            {
                                                // Bit 1 of 65244, taken from a boolean.
                                                x = Conversions.ToInteger(Interaction.IIf(md_Declarations.RegAux[id], 1, 0));
                                                A = md_Aardvark_RALDAREN.I2C(id, 65244, "W", 1, 1, ref x) ;
                                                break;
                                            }

                                        case "AuxFreq":
                                            {
                                                // Six bits, 5..0 of 65215, values 0..63.
                                                x = md_Declarations.AuxFreq_Reg[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65215, "W", 5, 0, ref x);
                                                break;
                                            }

                                        case "CS1AOCP Flag":
                                            {
                                                // CS1AOCP takes 2..0 and 3 of 65160. CS1FOCP takes
                                                // 6..4 and 7.
                                                x = md_Declarations.CS1AOCP_F[1, id]; // CS1AOCP_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65160, "W", 2, 0, ref x) ;
                                                x = md_Declarations.CS1AOCP_F[2, id]; // CS1AOCP_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65160, "W", 3, 3, ref x) ;
                                                break;
                                            }

                                        case "CS1FOCP Flag":
                                            {
                                                x = md_Declarations.CS1FOCP_F[1, id]; // CS1FOCP_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65160, "W", 6, 4, ref x) ;
                                                x = md_Declarations.CS1FOCP_F[2, id]; // CS1FOCP_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65160, "W", 7, 7, ref x) ;
                                                break;
                                            }

                                        case "CS1 Trim":
                                            {
                                                // Same 127-based mapping as the VS trims, so −1
                                                // becomes 128, written to 65127.
                                                if (!(md_Declarations.CS1Trim[id] < 0))
                                                {
                                                    x = md_Declarations.CS1Trim[id];
                                                }
                                                else
                                                {
                                                    x = 127 - md_Declarations.CS1Trim[id];
                                                }

                                                A= md_Aardvark_RALDAREN.I2C(id, 65127, "W", 7, 0, ref x);

                                                break;
                                            }

                                        case "ACSNS Trim":
                                            {
                                                // Same mapping, to the full byte of 65126.
                                                if (!(md_Declarations.ACSNSTrim[id] < 0))
                                                {
                                                    x = md_Declarations.ACSNSTrim[id];
                                                }
                                                else
                                                {
                                                    x = 127 - md_Declarations.ACSNSTrim[id];
                                                }

                                                A = md_Aardvark_RALDAREN.I2C(id, 65126, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "NL_BURST_MODE":
                                            {
                                                // Writes 0 to all eight bits of 65126, the register
                                                // ACSNS Trim fills, regardless of stored values.
                                                x = 0;
                                                A = md_Aardvark_RALDAREN.I2C(id, 65126, "W", 7, 0, ref x);
                                                break;
                                            }

                                        case "CS1 OCP Limit":
                                            {
                                                // Five bits, 4..0 of 65186, values 0..31.
                                                x = md_Declarations.CS1_A_OCP[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65186, "W", 4, 0, ref x) ;
                                                break;
                                            }

                                        case "Flagin Pol":
                                            {
                                                // Bit 2 of 65197.
                                                x = md_Declarations.Flagin_Pol[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65197, "W", 2, 2, ref x) ;
                                                break;
                                            }

                                        case "FF Gain":
                                            {
                                                // Two bits, 1..0 of 65064.
                                                x = md_Declarations.FF_Gain[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65064, "W", 1, 0, ref x) ;
                                                break;
                                            }

                                        case "Update EEPROM":
                                            {
                                                // The 65160 register is written twice with 255, then
                                                // command 65154 is sent and waited on for 500 ms.
                                                // 65160 is then set back to 1.
                                                x = 255;
                                                A = md_Aardvark_RALDAREN.I2C(id, 65160, "W", 7, 0, ref x) ;
                                                x = 255;
                                                A = md_Aardvark_RALDAREN.I2C(id, 65160, "W", 7, 0, ref x) ;
                                                x = 0;
                                                A = md_Aardvark_RALDAREN.I2C(id, 65154, "S", 7, 0, ref x) ;
                                                md_Aardvark_RALDAREN.Delay(500);
                                                x = 1;
                                                A = md_Aardvark_RALDAREN.I2C(id, 65160, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "Load Line Enable":
                                            {
                                                // Register 65101 takes Load Line Val in 2..0, Load
                                                // Line SR in 6..4 and this enable in bit 7.
                                                x = md_Declarations.Load_Line_E[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 7, 7, ref x)  ;
                                                break;
                                            }

                                        case "Load Line Val":
                                            {
                                                x = md_Declarations.Load_Line_Val[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 2, 0, ref x) ;
                                                break;
                                            }

                                        case "Load Line SR":
                                            {
                                                x = md_Declarations.Load_Line_SR[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 6, 4, ref x) ;
                                                break;
                                            }

                                        case "CS2 Nom":
                                            {
                                                // Only row 1 of CS2_Nom is sent, to bit 5 of 65191.
                                                x = md_Declarations.CS2_Nom[1, id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65191, "W", 5, 5, ref x) ;
                                                break;
                                            }

                                        case "CS2 O Trim":
                                            {
                                                // Negative values use 63 minus the value, so −4
                                                // becomes 67 in the seven-bit field 6..0.
                                                if (!(md_Declarations.CS2_O_Trim[id] < 0))
                                                {
                                                    x = md_Declarations.CS2_O_Trim[id];
                                                }
                                                else
                                                {
                                                    x = 63 - md_Declarations.CS2_O_Trim[id];
                                                }

                                                A = md_Aardvark_RALDAREN.I2C(id, 65129, "W", 6, 0, ref x) ;
                                                break;
                                            }

                                        case "CS2 G Trim":
                                            {
                                                // Negative values use 31 minus the value, so −4
                                                // becomes 35 in the six-bit field 5..0.
                                                if (!(md_Declarations.CS2_G_Trim[id] < 0))
                                                {
                                                    x = md_Declarations.CS2_G_Trim[id];
                                                }
                                                else
                                                {
                                                    x = 31 - md_Declarations.CS2_G_Trim[id];
                                                }

                                                A =md_Aardvark_RALDAREN.I2C(id, 65128, "W", 5, 0, ref x);
                                                break;
                                            }

                                        case "CS2 DO Trim":
                                            {
                                                // No negative mapping is applied here; the stored
                                                // value is sent as is to the full byte of 65130.
                                                x = md_Declarations.CS2_DO_Trim[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65130, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "CS2 OCP Limit":
                                            {
                                                // The limit is written as the full byte of 65190.
                                                x = md_Declarations.CS2_A_OCP[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65190, "W", 7, 0, ref x) ;
                                                break;
                                            }

                                        case "CS2 A Debounce":
                                            {
                                                // Three bits, 4..2 of 65166. PSRE takes bits 1..0.
                                                x = md_Declarations.CS2_A_Debounce[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65166, "W", 4, 2, ref x) ;
                                                break;
                                            }

                                        case "CS2AOCP Flag":
                                            {
                                                // CS2AOCP takes the upper half of 65161, 6..4 and 7.
                                                // VS3OVP takes the lower half.
                                                x = md_Declarations.CS2AOCP_F[1, id]; // CS2AOCP_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65161, "W", 6, 4, ref x) ;
                                                x = md_Declarations.CS2AOCP_F[2, id]; // CS2AOCP_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65161, "W", 7, 7, ref x) ;
                                                break;
                                            }

                                        case "Fast ORFET Enable":
                                            {
                                                // Register 65200 holds Fast ORFET Enable at 0, Fast
                                                // ORFET Deb at 1, F Thresh at 4..2, E Thresh at 6..5
                                                // and Enable Deb at 7.
                                                x = md_Declarations.ORFET_F_E[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65200, "W", 0, 0, ref x) ;
                                                break;
                                            }

                                        case "Gate ORFET Enable":
                                            {
                                                // Bit 0 of 65090, the register whose nibbles also
                                                // hold the GPIO 3 and GPIO 4 functions.
                                                x = md_Declarations.ORFET_G_E[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65090, "W", 0, 0, ref x) ;
                                                break;
                                            }

                                        case "Fast ORFET Deb":
                                            {
                                                x = md_Declarations.ORFET_F_Deb[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65200, "W", 1, 1, ref x) ;
                                                break;
                                            }

                                        case "ORFET Enable Deb":
                                            {
                                                x = md_Declarations.ORFET_E_Deb[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65200, "W", 7, 7, ref x);
                                                break;
                                            }

                                        case "ORFET F Thresh":
                                            {
                                                x = md_Declarations.ORFET_F_Thresh[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65200, "W", 4, 2, ref x);
                                                break;
                                            }

                                        case "ORFET E Thresh":
                                            {
                                                x = md_Declarations.ORFET_E_Thresh[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65200, "W", 6, 5, ref x) ;
                                                break;
                                            }

                                        case "Gate Pol":
                                            {
                                                // Bit 1 of 65197.
                                                x = md_Declarations.Gate_Pol[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65197, "W", 1, 1, ref x) ;
                                                break;
                                            }

                                        case "Share Flag":
                                            {
                                                // Share takes the upper half of 65165. ACSNS takes
                                                // 2..0 and 3.
                                                x = md_Declarations.Share_F[1, id]; // Share_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65165, "W", 6, 4, ref x)  ;
                                                x = md_Declarations.Share_F[2, id]; // Share_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65165, "W", 7, 7, ref x)  ;
                                                break;
                                            }

                                        case "Flagin Flag":
                                            {
                                                // Flagin takes the lower half of 65162, below
                                                // VS1OVP.
                                                x = md_Declarations.Flagin_F[1, id]; // Flagin_Flag
                                                A =md_Aardvark_RALDAREN.I2C(id, 65162, "W", 2, 0, ref x);
                                                x = md_Declarations.Flagin_F[2, id]; // Flagin_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65162, "W", 3, 3, ref x) ;
                                                break;
                                            }

                                        case "OTP Flag":
                                            {
                                                // OTP takes the upper half of 65163.
                                                x = md_Declarations.OTP_F[1, id]; // OTP_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65163, "W", 6, 4, ref x) ;
                                                x = md_Declarations.OTP_F[2, id]; // OTP_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65163, "W", 7, 7, ref x);
                                                break;
                                            }
                                        case "Voltage Sense Flag":
                                            {
                                                // Voltage Sense takes the lower half of 65164, below
                                                // Reverse Voltage.
                                                x = md_Declarations.Voltage_Sense_F[1, id]; // VSNS_Flag
                                                A =md_Aardvark_RALDAREN.I2C(id, 65164, "W", 2, 0, ref x);
                                                x = md_Declarations.Voltage_Sense_F[2, id]; // VSNS_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65164, "W", 3, 3, ref x) ;
                                                break;
                                            }

                                        case "ACSNS Flag":
                                            {
                                                x = md_Declarations.ACSNS_F[1, id]; // ACSNS_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65165, "W", 2, 0, ref x) ;
                                                x = md_Declarations.ACSNS_F[2, id]; // ACSNS_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65165, "W", 3, 3, ref x) ;
                                                break;
                                            }

                                        case "VDDVCORE Flag":
                                            {
                                                // Entries go to bits 4..7 of 65101 in the order 3,
                                                // 0, 1, 2: entry 3 to bit 4 and entry 2 to bit 7.
                                                x = md_Declarations.VDDVCORE_F[3, id]; // VDDVCORE_Flag
                                                A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 4, 4, ref x) ;
                                                x = md_Declarations.VDDVCORE_F[0, id]; // VDDVCORE_Flag_M
                                                A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 5, 5, ref x) ;
                                                x = md_Declarations.VDDVCORE_F[1, id]; // VDDVCORE_Flag_L
                                                A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 6, 6, ref x) ;
                                                x = md_Declarations.VDDVCORE_F[2, id]; // VDDVCORE_Flag_H
                                                A = md_Aardvark_RALDAREN.I2C(id, 65101, "W", 7, 7, ref x);
                                                break;
                                            }

                                        case "PSRE":
                                            {
                                                // Two bits, 1..0 of 65166, below CS2 A Debounce.
                                                x = md_Declarations.PSRE[id];
                                                A = md_Aardvark_RALDAREN.I2C(id, 65166, "W", 1, 0, ref x) ;
                                                break;
                                            }

                                        case "Flag SD":
                                            {
                                                // Bit 7 of 65204, above VS1 UVP Limit.
                                                x = Conversions.ToInteger(Interaction.IIf(md_Declarations.Flag_SD[id], 1, 0));
                                                A = md_Aardvark_RALDAREN.I2C(id, 65204, "W", 7, 7, ref x) ;

                                                break;
                                            }
                                        default:
                                            {
                                                // The innermost level holds a single name. Any name
                                                // not matched here leaves A false and sends nothing.
                                                switch (Cntrl_Indi ?? "")
                                                {
                                                    case "Restore User All":
                                                        {
                                                            x = 0;
                                                            // 22 is sent as a command with no data, like Clear
                                                            // Flags and Upload EEPROM.
                                                            A= md_Aardvark_RALDAREN.I2C(id, 22, "S", 7, 0, ref x);
                                                            break;
                                                        }
                                                }

                                                // Each default level ends in break, so an unmatched
                                                // name falls out to the return with A still false.
                                                break;
                                            }
                                    }

                                    break;
                                }
                        }

                        break;
                    }
            }

            // Only the write path and an unmatched name reach this return; the queued path left
            // earlier.
            return A;
        }
    }
}
}
