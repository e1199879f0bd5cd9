/*
 * Fills the PWM defaults for one board by writing into the md_Declarations arrays at the column
 * given by this.Name converted to an integer. After each group of writes it calls
 * md_Conversion.Set_Val with matching key names, that index and false. A common block sets fixed
 * flags, clears PWMD and lays out the ModE, ModEL, ModS and ModSL patterns. Board[31, index] then
 * selects one of four timing setups, numbered 0 to 3, and any other value ends the method there.
 * Within a setup, Board entries 32 to 37 choose which outputs get timing values, PWMD is cleared
 * for each chosen output, and ModH[1] comes from scanning modulation against a threshold based on
 * frequency.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Power_EvalXpress;

public partial class AutoSetupViewModel: BaseViewModel
{
    /// <summary>
    /// The index is recomputed with Conversions.ToInteger(this.Name) at every access. If Name
    /// cannot be converted, the first access throws before any array is written. A fractional
    /// numeric string is rounded half-to-even, so "2.5" gives 2. Every array write goes to this
    /// board's column only, so the settings of other boards are left as they were. Freq_Switch,
    /// wiz_frequency and modulation are only read.
    /// </summary>
    public void PWM_calcuation()
    {
        // c toggles between 0 and 1 after every ModE or ModEL entry, which produces the
        // alternating patterns below. Its value carries over from the first eight ModE rows into
        // the last four.
        int c = 0;
        // e stays 0 unless Board[31] is 0. Only that setup computes e and reads it; the other
        // setups use literal numbers instead.
        double e = 0;

        // These defaults do not depend on any Board entry, so they are the same whichever timing
        // setup runs afterwards.
        md_Declarations.Full_Bridge[Conversions.ToInteger(
            this.Name)] = true;
        md_Declarations.DUpdate[Conversions.ToInteger(this.Name)] = 1;
        // ToBoolean(1) is true and ToBoolean(0) is false. So PulseSkip, EOC_shutdown, PULSE_KILL
        // and Fast_Phase_In end up true, while PulseSkipZ and SR_trans end up false.
        md_Declarations.PulseSkip[Conversions.ToInteger(this.Name)] = Conversions.ToBoolean(1);
        md_Declarations.EOC_shutdown[Conversions.ToInteger(this.Name)] = Conversions.ToBoolean(
            1);
        md_Declarations.PulseSkipZ[Conversions.ToInteger(this.Name)] = Conversions.ToBoolean(
            0);
        md_Declarations.PULSE_KILL[Conversions.ToInteger(this.Name)] = Conversions.ToBoolean(
            1);
        md_Declarations.SR_Phase[Conversions.ToInteger(this.Name)] = 1;
        md_Declarations.SR_trans[Conversions.ToInteger(this.Name)] = Conversions.ToBoolean(0);
        md_Declarations.Fast_Phase_In[Conversions.ToInteger(
            this.Name)] = Conversions.ToBoolean(1);
        md_Declarations.DBE[Conversions.ToInteger(this.Name)] = 1;
        md_Declarations.OCP_Duty[Conversions.ToInteger(this.Name)] = 1;
        // DBG = 3 and SR_PhaseSpeed = 2 are the only defaults above 1. The interleave, group and
        // count entries start at 0.
        md_Declarations.DBG[Conversions.ToInteger(this.Name)] = 3;
        md_Declarations.SR_Delay[Conversions.ToInteger(this.Name)] = 0;
        md_Declarations.SR_PhaseSpeed[Conversions.ToInteger(this.Name)] = 2;
        md_Declarations.VSB_Enable[Conversions.ToInteger(
            this.Name)] = false;
        md_Declarations.Interleave_Order[Conversions.ToInteger(this.Name)] = 0;
        md_Declarations.Sy_E[Conversions.ToInteger(
            this.Name)] = 1;
        md_Declarations.Sy_J[Conversions.ToInteger(
            this.Name)] = 1;
        md_Declarations.Group_ID[Conversions.ToInteger(this.Name)] = 0;
        md_Declarations.No_in_group[Conversions.ToInteger(this.Name)] = 0;
        // All six PWMD rows, 0 to 5, start false. The timing setups later raise all of them and
        // lower only the ones they configure. When Board[31] is outside 0 to 3, the rows stay
        // false.
        for (int h = 0; h <= 5; h++)
        {
            // PWMD is indexed [output, board]. The OUTA to OUTD switches later clear rows 0 to 3,
            // and the SR1 and SR2 switches clear rows 4 and 5.
            md_Declarations.PWMD[h, Conversions.ToInteger(this.Name)] = Conversions.ToBoolean(0);
        }

        // The calls follow the writes above in the same order, one key per setting. "Sync" is the
        // only key that comes after two writes, Sy_E and Sy_J. Each call passes the same board
        // index and false. The key strings use their own spacing and case, and are passed exactly
        // as written.
        md_Conversion.Set_Val("Full Bridge",
            Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("DUpdate", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("Pulse Skip", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("EOC_shutdown", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("Pulse Skip0", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("pulse_kill", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("SR_Phase", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("SR_trans", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("Fast_phase_in", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("DBE", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("OCP Duty", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("DBG", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("SR Delay", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("SR_PhaseSpeed", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("VSB Enable",
            Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("Interleave Order", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("Sync", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("Group ID", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("No in group", Conversions.ToInteger(this.Name), false);
        md_Conversion.Set_Val("PWMD", Conversions.ToInteger(this.Name), false);

        // Fills ModE rows 0 to 11. Rows 0 to 7 get false, true, false, true and so on, ending with
        // row 7 true. Eight toggles bring c back to 0, and the rule is inverted from row 8. So
        // rows 8 to 11 get true, false, true, false.
        for (int i1 = 0; i1 <= 11; i1++)
        {
            if (i1 < 8)
            {
                // Interaction.IIf evaluates both arguments and returns object, so the result is
                // unboxed through Conversions.ToBoolean. Here c == 0 maps to false.
                md_Declarations.ModE[i1, Conversions.ToInteger(this.Name)] =
                    Conversions.ToBoolean(Interaction.IIf(c == 0, (object)false, (object)true));
                // IIf again returns object, hence Conversions.ToInteger. The net effect is c = 1 -
                // c.
                c = Conversions.ToInteger(Interaction.IIf(c == 0, 1, 0));
            }
            else
            {
                // From row 8 the mapping flips and c == 0 gives true. Row 8 sees c = 0 and is
                // true, row 9 sees 1 and is false, and so on.
                md_Declarations.ModE[i1, Conversions.ToInteger(this.Name)] =
                    Conversions.ToBoolean(Interaction.IIf(c == 0, (object)true, (object)false));
                c = Conversions.ToInteger(Interaction.IIf(c == 0, 1, 0));
            }
        }

        // After twelve toggles c is already 0. The reset guarantees that ModEL starts from false
        // even if the row counts above change.
        c = 0;
        for (int i2 = 0; i2 <= 3; i2++)
        {
            // ModEL is written only at rows 8 to 11, which get false, true, false, true. That is
            // the opposite of ModE's true, false, true, false on the same rows. Rows 0 to 7 of
            // ModEL are not touched.
            md_Declarations.ModEL[8 + i2, Conversions.ToInteger(this.Name)] =
                Conversions.ToBoolean(Interaction.IIf(c == 0, (object)false, (object)true));
            c = Conversions.ToInteger(Interaction.IIf(c == 0, 1, 0));
        }

        // One ModE key is sent after both ModE and ModEL are filled. ModEL has no call of its own.
        md_Conversion.Set_Val("ModE", Conversions.ToInteger(this.Name), false);
        // ModS is cleared on rows 0 to 11. ModSL is cleared on rows 8 to 11 only, because i3 + 8
        // for i3 below 4 gives 8, 9, 10 and 11, the same rows ModEL uses.
        for (int i3 = 0; i3 <= 11; i3++)
        {
            if (i3 < 4)
            {
                md_Declarations.ModSL[i3 + 8, Conversions.ToInteger(this.Name)] = false;
            }

            md_Declarations.ModS[i3, Conversions.ToInteger(this.Name)] = false;
        }

        // Like ModE, a single ModS key follows the writes to both arrays.
        md_Conversion.Set_Val("ModS", Conversions.ToInteger(this.Name), false);

        // Board[31] is compared exactly with 0.0, 1.0, 2.0 and 3.0. A fractional or out-of-range
        // value matches none of them, so only the common defaults above are written.
        if (md_Declarations.Board[31, Conversions.ToInteger(this.Name)] == 0.0)
        {
            // Setup 0 is the only setup that takes its frequency row from the wizard. It casts
            // wiz_frequency[0] to float and stores it in Freq_Val[4]; the other setups store 825
            // there.
            md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)] =
                (float)md_Declarations.wiz_frequency[0, Conversions.ToInteger(this.Name)];
            // Freq_Val[0] to [3] are copied from Freq_Switch[k, rounded Freq_Val[4]]. Math.Round
            // uses round-half-to-even, so 412.5 selects row 412 and 412.6 selects 413. The rounded
            // value must be a valid second index of Freq_Switch, or the access throws
            // IndexOutOfRangeException.
            md_Declarations.Freq_Val[0, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[0,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[1, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[1,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[2, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[2,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[3, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[3,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            // e = 0.5 / (Freq_Val[1] / 1000), which is 500 / Freq_Val[1]. With Freq_Val[1] = 250,
            // e is 2; with 1000, e is 0.5. The division is done in double, so a zero Freq_Val[1]
            // gives positive infinity instead of an exception, and that infinity reaches every 0.2
            // + e timing below.
            e = 0.5 / (md_Declarations.Freq_Val[1, Conversions.ToInteger(this.Name)] /
                       Math.Pow(10.0, 3.0));
            // PWMD true false
            for (int h = 0; h <= 5; h++)
            {
                // All six PWMD flags are raised first. Each switch below lowers only the flag of
                // the output it assigns, so an output that no switch selects keeps PWMD true.
                md_Declarations.PWMD[h, Conversions.ToInteger(this.Name)] =
                    Conversions.ToBoolean(1);
            }

            // Board[32] picks one of outputs A to D (values 0 to 3), sets both of its timing slots
            // to 0.2 and clears its PWMD flag. Any other value changes nothing. The four output
            // switches run in the order 32, 33, 34, 35, so the later one wins when two pick the
            // same output. For example, Board[32] = 0 and Board[33] = 0 leave OUTA_T at 0.2 + e.
            switch (md_Declarations.Board[32, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Board[33] gives its chosen output 0.2 + e in both slots; with e = 2 that is 2.2. The
            // sum is computed in double and then cast to float.
            switch (md_Declarations.Board[33, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Board[34] sets the same 0.2 + e values as Board[33]. Board[34] is also read by
            // setups 1 and 3, while Board[33] is read only here.
            switch (md_Declarations.Board[34, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Board[35] sets its output back to 0.2 in both slots, as Board[32] does. Because it
            // runs last, it overrides any earlier switch that picked the same output.
            switch (md_Declarations.Board[35, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Scans modulation entries 0 to 127 for the first one greater than 0.375 × (1 /
            // wiz_frequency[1] / 0.001), which is 375 / wiz_frequency[1]. With wiz_frequency[1] =
            // 500 the threshold is 0.75. The index of that entry goes to ModH[1]. If no entry
            // passes, setup 0 leaves ModH[1] at its previous value, because unlike the other
            // setups it writes no default first.
            for (int i4 = 0; i4 <= 127; i4++)
            {
                float Exit_Time = (float)(1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001);
                // The loop stops early only on a match, so modulation needs 128 readable entries
                // unless an earlier one passes. A zero wiz_frequency[1] makes the threshold
                // infinite, and then no entry passes.
                if (modulation[i4] > 0.375 * (1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001))
                {
                    // Storing i4 and then breaking keeps the first entry above the threshold, not
                    // the last.
                    md_Declarations.ModH[1, Conversions.ToInteger(this.Name)] = i4;
                    break;
                }
            }

            // Board[36] decides where e goes for SR1. Value 0 keeps SR1_T at 0 and 0.4 and puts
            // 0.2 + e in both SR1L_T slots. Value 1 moves SR1_T to e and e + 0.4 and sets SR1L_T
            // to 0.2. Either way SR1_T[0] is 0.4 above SR1_T[1]; with e = 2, value 1 gives 2 and
            // 2.4. PWMD[4] is cleared only for 0 or 1.
            switch (md_Declarations.Board[36, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = (float)e;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(e + 0.4);
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Board[37] applies the same scheme to SR2 and its SR2L slots, and clears PWMD[5].
            switch (md_Declarations.Board[37, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] =
                        (float)(0.2 + e);
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = (float)e;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] =
                        (float)(e + 0.4);
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // These 19 keys are sent only after every array in this setup is written. The PWMD key
            // is sent a second time, now carrying this setup's flags, after the all-false send in
            // the common block. The same list closes each of the four setups, including outputs
            // that a setup did not change.
            md_Conversion.Set_Val("PWMD", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("ModH", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SwitchFreq", Conversions.ToInteger(this.Name), false);
        }
        else if (md_Declarations.Board[31, Conversions.ToInteger(this.Name)] == 1.0)
        {
            // Setup 1 fixes the frequency row at 825 instead of reading the wizard, so Freq_Switch
            // must have row 825. e is not computed here and stays 0, and every timing below is a
            // literal.
            md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)] = 825f;
            md_Declarations.Freq_Val[0, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[0,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[1, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[1,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[2, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[2,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[3, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[3,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];

            // PWMD true false
            for (int h = 0; h <= 5; h++)
            {
                // Same raise-then-clear scheme as setup 0, but only Board[32], [34], [36] and [37]
                // are read. An output that only Board[33] or Board[35] would pick keeps PWMD true
                // here.
                md_Declarations.PWMD[h, Conversions.ToInteger(this.Name)] =
                    Conversions.ToBoolean(1);
            }

            // Board[32] again gives its output 0.2 in both slots and clears that output's PWMD
            // flag.
            switch (md_Declarations.Board[32, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Board[34] gives its output 3.535 in both slots. It runs after Board[32], so it wins
            // if both name the same output.
            switch (md_Declarations.Board[34, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // ModH[1] is preset to 62 so that it has a value when no modulation entry passes the
            // threshold below.
            md_Declarations.ModH[1, Conversions.ToInteger(this.Name)] = 62f;

            for (int i4 = 0; i4 <= 127; i4++)
            {
                float Exit_Time = (float)(1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001);
                // Same 0.375 factor as setup 0. With wiz_frequency[1] = 500, the first entry above
                // 0.75 replaces the preset 62.
                if (modulation[i4] > 0.375 * (1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001))
                {
                    md_Declarations.ModH[1, Conversions.ToInteger(this.Name)] = i4;
                    break;
                }
            }

            // For Board[36], value 0 sets SR1_T to 0 and 0.4 and SR1L_T to 0.2. Value 1 sets SR1_T
            // to 3.335 and 3.735, which sit 0.2 either side of the 3.535 given to both SR1L_T
            // slots.
            switch (md_Declarations.Board[36, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = 3.335f;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] = 3.735f;
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // SR2 uses the same SR2_T values as SR1, but its SR2L_T values are swapped. Value 0
            // pairs SR2_T 0 and 0.4 with SR2L_T 3.535. Value 1 pairs SR2_T 3.335 and 3.735 with
            // SR2L_T 0.2.
            switch (md_Declarations.Board[37, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = 3.335f;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] = 3.735f;
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Same 19-key list as setup 0. Any change to this list has to be repeated in all four
            // setups.
            md_Conversion.Set_Val("PWMD", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("ModH", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SwitchFreq", Conversions.ToInteger(this.Name), false);
        }
        else if (md_Declarations.Board[31, Conversions.ToInteger(this.Name)] == 2.0)
        {
            // Setup 2 also uses Freq_Switch row 825 and leaves e at 0. For outputs A to D it reads
            // only Board[32]. The output named by Board[34] therefore keeps PWMD true unless
            // Board[32] picked the same one.
            md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)] = 825f;
            md_Declarations.Freq_Val[0, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[0,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[1, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[1,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[2, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[2,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[3, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[3,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];

            // PWMD true false
            for (int h = 0; h <= 5; h++)
            {
                md_Declarations.PWMD[h, Conversions.ToInteger(this.Name)] =
                    Conversions.ToBoolean(1);
            }

            switch (md_Declarations.Board[32, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // The preset 37 stands when no entry passes. The factor drops to 0.225, so with
            // wiz_frequency[1] = 500 the threshold is 0.45.
            md_Declarations.ModH[1, Conversions.ToInteger(this.Name)] = 37f;
            for (int i4 = 0; i4 <= 127; i4++)
            {
                float Exit_Time = (float)(1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001);
                if (modulation[i4] > 0.225 * (1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001))
                {
                    md_Declarations.ModH[1, Conversions.ToInteger(this.Name)] = i4;
                    break;
                }
            }

            // For Board[36], value 0 sets all four SR1 slots to 0.2. Value 1 sets SR1_T to 0 and
            // 0.4 and both SR1L_T slots to 3.535.
            switch (md_Declarations.Board[36, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // In this setup SR2 gets exactly the same values as SR1, and PWMD[5] is cleared.
            switch (md_Declarations.Board[37, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] = 3.535f;
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Same closing key list as the other setups, sent after every write of this setup.
            md_Conversion.Set_Val("PWMD", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("ModH", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SwitchFreq", Conversions.ToInteger(this.Name), false);
        }
        else if (md_Declarations.Board[31, Conversions.ToInteger(this.Name)] == 3.0)
        {
            // Setup 3 uses Freq_Switch row 825 like setups 1 and 2, and e stays 0.
            md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)] = 825f;
            md_Declarations.Freq_Val[0, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[0,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[1, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[1,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[2, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[2,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];
            md_Declarations.Freq_Val[3, Conversions.ToInteger(this.Name)] =
                md_Declarations.Freq_Switch[3,
                    (int)Math.Round(md_Declarations.Freq_Val[4, Conversions.ToInteger(this.Name)])];

            // PWMD true false
            for (int h = 0; h <= 5; h++)
            {
                md_Declarations.PWMD[h, Conversions.ToInteger(this.Name)] =
                    Conversions.ToBoolean(1);
            }

            switch (md_Declarations.Board[32, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Here Board[34] gives the two slots different values: slot 0 gets 0 and slot 1 gets
            // 0.4, whereas setup 1 puts 3.535 in both. It runs after Board[32], so it wins on a
            // shared output.
            switch (md_Declarations.Board[34, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.OUTA_T[0, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.OUTA_T[1, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.PWMD[0, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.PWMD[1, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 2:
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.PWMD[2, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 3:
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.PWMD[3, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Preset 108. The factor is 0.6, so with wiz_frequency[1] = 500 the first entry above
            // 1.2 replaces the preset.
            md_Declarations.ModH[1, Conversions.ToInteger(this.Name)] = 108f;
            for (int i4 = 0; i4 <= 127; i4++)
            {
                float Exit_Time = (float)(1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001);
                if (modulation[i4] > 0.6 * (1.0 / md_Declarations.wiz_frequency[1,
                        Conversions.ToInteger(this.Name)] / 0.001))
                {
                    md_Declarations.ModH[1, Conversions.ToInteger(this.Name)] = i4;
                    break;
                }
            }

            // For Board[36], value 0 gives SR1_T 0.6 in both slots and SR1L_T 0.2. Value 1 gives
            // SR1_T[1] = 0.4 and SR1_T[0] = 0.8, which are 0.4 apart and centred on 0.6, and sets
            // SR1L_T to 0.
            switch (md_Declarations.Board[36, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = 0.6f;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] = 0.6f;
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR1_T[1, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR1_T[0, Conversions.ToInteger(this.Name)] = 0.8f;
                    md_Declarations.SR1L_T[0, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR1L_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.PWMD[4, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Board[37] gives SR2 exactly the values that Board[36] gives SR1, and clears PWMD[5].
            switch (md_Declarations.Board[37, Conversions.ToInteger(this.Name)])
            {
                case 0:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = 0.6f;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] = 0.6f;
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] = 0.2f;
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;

                case 1:
                    md_Declarations.SR2_T[1, Conversions.ToInteger(this.Name)] = 0.4f;
                    md_Declarations.SR2_T[0, Conversions.ToInteger(this.Name)] = 0.8f;
                    md_Declarations.SR2L_T[0, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.SR2L_T[1, Conversions.ToInteger(this.Name)] = 0f;
                    md_Declarations.PWMD[5, Conversions.ToInteger(this.Name)] =
                        Conversions.ToBoolean(0);
                    break;
            }

            // Same 19-key closing list, sent after every setup-3 write so that the calls follow
            // the final values.
            md_Conversion.Set_Val("PWMD", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTA_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTB_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTC_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("OUTD_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR1L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_R", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SR2L_F", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("ModH", Conversions.ToInteger(this.Name), false);
            md_Conversion.Set_Val("SwitchFreq", Conversions.ToInteger(this.Name), false);
        }
    }
}
