/*
 * Decodes a power controller's registers into the shared md_Declarations tables, one named item
 * per call to Get_Val. The caller passes an item name and a device column id. The name picks one
 * case, which usually makes one or more reads through md_Aardvark_RALDAREN, pulls out bit fields,
 * applies sign, scale or table conversions, and stores raw and converted values at column id. Some
 * cases use values that other cases leave behind: Filter uses DUpdate, Mod uses Full_Bridge, and
 * the voltage cases share the VOUT exponent, so callers that want current results read those items
 * first. Only the two over-temperature limit cases write back to the device, and they do so to
 * re-pack a limit under a new exponent.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Runtime.InteropServices.JavaScript;
using System.Threading;

namespace Power_EvalXpress
{
    public partial class md_Conversion
    {

        /// <summary>
        /// Reads one named setting, measurement or flag group from device id over the adapter and
        /// decodes it into the md_Declarations tables at column id. Returns the status of the last
        /// adapter call in the chosen case. An unknown name falls through both switches untouched
        /// and returns false. The two switches are checked one after the other, so a name must live
        /// in only one of them.
        /// </summary>
        public static bool Get_Val(string Cntrl_Indi, int id)
        {
            // c holds the status of the most recent adapter call and is the value returned. It
            // starts false, so a name that matches no case returns false without any bus transfer
            // and without touching any table.
            bool c = false;
            // e is the single transfer word. Each adapter call fills it by ref, and in the
            // over-temperature cases it also carries the packed word to write. Every step uses e
            // right after the call that filled it, because the next call overwrites it. f is the
            // loop index for bit splitting and register offsets.
            int e = 0, f = 0;
            // g, h and i start at zero on every call. Only cases of the second switch change h,
            // and one call runs at most one of those cases, so any case that reads h before
            // assigning it sees 0. In VSB Edge the sum therefore equals the four-bit pattern
            // itself. g likewise stays 0 unless OT_FAULT_LIMIT, OT_WARN_LIMIT or CS2 Nom sets it.
            float g = 0.0F, h = 0.0F, i = 0.0F;
            // l holds bit 0 of the four registers read in VSB Edge, one entry per register in read
            // order.
            int[] l = new int[4];
            // p is scratch for one register split into single bits, where p[k] is bit k. Each case
            // refills the entries it uses right after its read, so no value carries over from one
            // register to the next.
            int[] p = new int[9];
            // q is the factor derived from DUpdate. Only the Filter case sets it and uses it.
            int q = 0;
            // r is the frequency band scale. Only the Filter case sets it, and it feeds LFG and
            // HFG.
            float r = 0.0F;
            // s and t receive the two by-ref outputs of Men_Exp_Val. Cases that keep them first
            // load them from the stored rows and copy them back after the call. Cases that only
            // want the return value pass them as they are and ignore what comes back.
            int s = 0, t = 0;
            // y is the lookup table for VS Mod. Low_temp_thres and Temp_hyst replace it with their
            // own tables before indexing. Each table has one entry per value of its field: four
            // for the two-bit fields and eight for the three-bit Low_temp_thres field.
            string?[] y = "160 80 40 20".Split(" ");

            // First dispatch: bulk status words, live measurements and loop compensation. Every
            // case ends in break, so at most one case body runs here.
            switch (Cntrl_Indi)
            {
                // Reads the flag registers directly: Status_Word from command 121, then the bytes
                // 0xFE8C to 0xFE90 and 0xFE92 (0xFE91 is skipped), then the word 0xFE93. That is
                // eight reads in all, and c ends as the status of the 0xFE93 read.
                case "Flags":
                    c = md_Aardvark_RALDAREN.I2C(id, 121, "R", 15, 0, ref e);
                    // Worked example: e = 0x0005 sets entries 0 and 2 to 1 and the other fourteen
                    // entries to 0.
                    for (f = 0; f <= 15; f++)
                    {
                        // Splits the 16-bit word read from command 121 into one 0/1 entry per bit.
                        // (e & 2^f) / 2^f is bit f of e, so entry f is bit f.
                        md_Declarations.Status_Word[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    }
                    // Flags and Fault_Flags indices do not follow register bit order. Each bit is
                    // sent to a fixed slot, and the same slot mapping is repeated in Latched_Flags
                    // so both views fill the same table cells.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8C, "R", 7, 0, ref e);
                    // A bit of 0xFE8C that is not listed on the next lines, such as bit 0, is
                    // split but stored nowhere. For example, a read of 0x06 sets p[1] and p[2], so
                    // Flags[0] and Fault_Flags[14] become 1 and the other five slots this byte
                    // feeds become 0.
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Flags[0, id] = p[1]; md_Declarations.Fault_Flags[14, id] = p[2];
                    md_Declarations.Flags[1, id] = p[3]; md_Declarations.Fault_Flags[9, id] = p[4];
                    md_Declarations.Flags[2, id] = p[5]; md_Declarations.Flags[3, id] = p[6]; md_Declarations.Fault_Flags[7, id] = p[7];

                    // 0xFE8D feeds six slots from bits 1, 3, 4, 5, 6 and 7. Bits 0 and 2 are not
                    // stored.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8D, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Fault_Flags[15, id] = p[1]; md_Declarations.Fault_Flags[6, id] = p[3]; md_Declarations.Fault_Flags[2, id] = p[4];
                    md_Declarations.Flags[4, id] = p[5]; md_Declarations.Fault_Flags[10, id] = p[6]; md_Declarations.Fault_Flags[0, id] = p[7];

                    // 0xFE8E feeds four slots, from bits 2, 3, 4 and 7 only.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8E, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Fault_Flags[4, id] = p[2];
                    md_Declarations.Flags[5, id] = p[3]; md_Declarations.Fault_Flags[12, id] = p[4]; md_Declarations.Fault_Flags[11, id] = p[7];

                    // 0xFE8F feeds just two slots: Flags[6] from bit 6 and Fault_Flags[13] from
                    // bit 7.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8F, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Flags[6, id] = p[6]; md_Declarations.Fault_Flags[13, id] = p[7];

                    // 0xFE90 bit 1 fills Flags[7], and bits 4 to 7 fill Flags[8] to Flags[11] in
                    // order.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE90, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Flags[7, id] = p[1]; md_Declarations.Flags[8, id] = p[4]; md_Declarations.Flags[9, id] = p[5]; md_Declarations.Flags[10, id] = p[6]; md_Declarations.Flags[11, id] = p[7];

                    // 0xFE92 uses all eight bits. Bits 0 to 3 fill Fault_Flags slots 8, 1, 3 and
                    // 5, and bits 4 to 7 fill slots 16 to 19.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE92, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Fault_Flags[8, id] = p[0]; md_Declarations.Fault_Flags[1, id] = p[1]; md_Declarations.Fault_Flags[3, id] = p[2]; md_Declarations.Fault_Flags[5, id] = p[3];
                    md_Declarations.Fault_Flags[16, id] = p[4]; md_Declarations.Fault_Flags[17, id] = p[5]; md_Declarations.Fault_Flags[18, id] = p[6]; md_Declarations.Fault_Flags[19, id] = p[7];

                    // Both flag cases read this word from the same register, so Flags slots 12 to
                    // 27 hold the same kind of value whichever case filled them.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE93, "R", 15, 0, ref e);
                    // Bits 0..15 of 0xFE93 go to Flags slots 12..27, so bit k lands in slot k+12.
                    for (f = 12; f <= 27; f++)
                        md_Declarations.Flags[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f - 12))) / Math.Pow(2, f - 12));

                    break;
                // Same slot mapping as "Flags", except the byte flags come from commands 122..128
                // instead of 0xFE8C..0xFE92. Only the 0xFE93 word is shared between the two.
                case "Latched_Flags":
                    // Status_Word is filled from command 121 exactly as in the Flags case.
                    c = md_Aardvark_RALDAREN.I2C(id, 121, "R", 15, 0, ref e);
                    for (f = 0; f <= 15; f++)
                    {
                        md_Declarations.Status_Word[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    }
                    // Each of commands 122..126 and 128 lines up with 0xFE8C..0xFE90 and 0xFE92 in
                    // the "Flags" case. Keep the two lists in the same order when editing.
                    c = md_Aardvark_RALDAREN.I2C(id, 122, "R", 7, 0, ref e);
                    // Command 122 pairs with 0xFE8C and feeds the same slots from the same bits.
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Flags[0, id] = p[1]; md_Declarations.Fault_Flags[14, id] = p[2];
                    md_Declarations.Flags[1, id] = p[3]; md_Declarations.Fault_Flags[9, id] = p[4];
                    md_Declarations.Flags[2, id] = p[5]; md_Declarations.Flags[3, id] = p[6]; md_Declarations.Fault_Flags[7, id] = p[7];

                    // Command 123 pairs with 0xFE8D.
                    c = md_Aardvark_RALDAREN.I2C(id, 123, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Fault_Flags[15, id] = p[1]; md_Declarations.Fault_Flags[6, id] = p[3]; md_Declarations.Fault_Flags[2, id] = p[4];
                    md_Declarations.Flags[4, id] = p[5]; md_Declarations.Fault_Flags[10, id] = p[6]; md_Declarations.Fault_Flags[0, id] = p[7];

                    // Command 124 pairs with 0xFE8E.
                    c = md_Aardvark_RALDAREN.I2C(id, 124, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Fault_Flags[4, id] = p[2];
                    md_Declarations.Flags[5, id] = p[3]; md_Declarations.Fault_Flags[12, id] = p[4]; md_Declarations.Fault_Flags[11, id] = p[7];

                    // Command 125 pairs with 0xFE8F.
                    c = md_Aardvark_RALDAREN.I2C(id, 125, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Flags[6, id] = p[6]; md_Declarations.Fault_Flags[13, id] = p[7];

                    // Command 126 pairs with 0xFE90.
                    c = md_Aardvark_RALDAREN.I2C(id, 126, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Flags[7, id] = p[1]; md_Declarations.Flags[8, id] = p[4]; md_Declarations.Flags[9, id] = p[5]; md_Declarations.Flags[10, id] = p[6]; md_Declarations.Flags[11, id] = p[7];

                    // Command 128 pairs with 0xFE92. Command 127 is not read.
                    c = md_Aardvark_RALDAREN.I2C(id, 128, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.Fault_Flags[8, id] = p[0]; md_Declarations.Fault_Flags[1, id] = p[1]; md_Declarations.Fault_Flags[3, id] = p[2]; md_Declarations.Fault_Flags[5, id] = p[3];
                    md_Declarations.Fault_Flags[16, id] = p[4]; md_Declarations.Fault_Flags[17, id] = p[5]; md_Declarations.Fault_Flags[18, id] = p[6]; md_Declarations.Fault_Flags[19, id] = p[7];

                    // The word comes from 0xFE93 here as well, so this case and Flags fill Flags
                    // slots 12 to 27 from the same register.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE93, "R", 15, 0, ref e);
                    for (f = 12; f <= 27; f++)
                        md_Declarations.Flags[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f - 12))) / Math.Pow(2, f - 12));

                    break;
                // Hands the whole low byte of 65173 to First_Flag_Conv and stores its result per
                // id. The "First Flag" case in the second switch reads a different register,
                // 65123, and passes it to Reg_2_FFXY instead.
                case "C_First_Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 65173, "R", 7, 0, ref e);
                    md_Declarations.C_First_Flag[id] = First_Flag_Conv((int)e, id);

               break;
                case "Output_Voltage":
                    // The VOUT exponent is the 5-bit two's-complement field in bits 4..0 of
                    // command 0x20. Readout 139 is an unsigned mantissa scaled by 2^exp. For
                    // example, exp -9 and raw 6144 gives 12.0.
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    // Decoded as five-bit two's complement: raw 23 gives -9, raw 31 gives -1 and
                    // raw 0 gives 0.
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 139, "R", 15, 0, ref e);
                    // The exponent must be refreshed first. A stale VOUT_EXP for this id would
                    // scale the reading wrongly.
                    md_Declarations.Output_Voltage[0, id] = (float)(e * Math.Pow(2, md_Declarations.VOUT_EXP[id]));
                    break;
                // Only the value Men_Exp_Val returns is stored. The s and t it writes back are not
                // kept in any table.
                case "Output_Current":
                    c = md_Aardvark_RALDAREN.I2C(id, 140, "R", 15, 0, ref e);
                    md_Declarations.Output_Current[0, id] = Men_Exp_Val(e, ref s, ref t);
                    break;
                // Repeats the Output_Voltage and Output_Current reads so both factors are fresh.
                // Those two table cells are updated as a side effect. For example, 12.0 and 5.0
                // give 60.0. c ends as the status of the command 140 read.
                case "Output_Power":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 139, "R", 15, 0, ref e);
                    md_Declarations.Output_Voltage[0, id] = (float)(e * Math.Pow(2, md_Declarations.VOUT_EXP[id]));

                    c = md_Aardvark_RALDAREN.I2C(id, 140, "R", 15, 0, ref e);
                    md_Declarations.Output_Current[0, id] = Men_Exp_Val(e, ref s, ref t);

                    // Power is derived on the host from the two readings just taken, not read from
                    // the device.
                    md_Declarations.Output_Power[0, id] = md_Declarations.Output_Current[0, id] * md_Declarations.Output_Voltage[0, id];
                    break;
                // Input_Voltage and Input_Current use commands 136 and 137 with the same
                // Men_Exp_Val decode. The Input_Power case repeats both reads.
                case "Input_Voltage":
                    c = md_Aardvark_RALDAREN.I2C(id, 136, "R", 15, 0, ref e);
                    md_Declarations.Input_Voltage[0, id] = Men_Exp_Val(e, ref s, ref t);
                    break;

                // Keeps bit 2 of 0xFE65 as read. The VOUT_DROOP_SMPL and Snubber Select cases read
                // bits 1..0 and bit 7 of the same register.
                case "Vout_trans_dis":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE65, "R", 2, 2, ref e);
                    md_Declarations.Vout_trans_dis[id] = e;
               break;
                case "Input_Current":
                    c = md_Aardvark_RALDAREN.I2C(id, 137, "R", 15, 0, ref e);
                    md_Declarations.Input_Current[0, id] = Men_Exp_Val(e, ref s, ref t);
                    break;
                // Rewrites row 0 of Input_Current and Input_Voltage as a side effect. For example,
                // 2.5 and 48 give 120. c reports only the command 136 read.
                case "Input_Power":
                    c = md_Aardvark_RALDAREN.I2C(id, 137, "R", 15, 0, ref e);
                    md_Declarations.Input_Current[0, id] = Men_Exp_Val(e, ref s, ref t);
                    c = md_Aardvark_RALDAREN.I2C(id, 136, "R", 15, 0, ref e);
                    md_Declarations.Input_Voltage[0, id] = Men_Exp_Val(e, ref s, ref t);
                    // Current is read before voltage, but both feed a single product, so the order
                    // does not change the result.
                    md_Declarations.Input_Power[0, id] = md_Declarations.Input_Current[0, id] * md_Declarations.Input_Voltage[0, id];
                    break;
                // The two temperatures, the duty cycle and the frequency all use the same
                // Men_Exp_Val decode, and each stores the return value in row 0 at column id.
                case "External_Temperature_1":
                    c = md_Aardvark_RALDAREN.I2C(id, 142, "R", 15, 0, ref e);
                    md_Declarations.External_Temperature_1[0, id] = Men_Exp_Val(e, ref s, ref t);
                    break;
                case "External_Temperature_2":
                    c = md_Aardvark_RALDAREN.I2C(id, 143, "R", 15, 0, ref e);
                    md_Declarations.External_Temperature_2[0, id] = Men_Exp_Val(e, ref s, ref t);
                    break;
                case "Duty_Cycle":
                    c = md_Aardvark_RALDAREN.I2C(id, 148, "R", 15, 0, ref e);
                    md_Declarations.Duty_Cycle[0, id] = Men_Exp_Val(e, ref s, ref t);
                    break;
                case "Frequency":
                    c = md_Aardvark_RALDAREN.I2C(id, 149, "R", 15, 0, ref e);
                    md_Declarations.Frequency[0, id] = Men_Exp_Val(e, ref s, ref t);
                  break;
                // Rebuilds the loop compensation in this order: the switching frequency, then the
                // band scale r with the gains LFG and HFG, then three sets of raw zero, pole and
                // gain registers, and last their converted values. Every raw register is read
                // before any R_2_* conversion runs.
                case "Filter":
                    // Reads command 51 as a full 16-bit word, the same read SwitchFreq makes.
                    c = md_Aardvark_RALDAREN.I2C(id, 51, "R", 15, 0, ref e);
                    // Freq_Val rows 2 and 3 are passed in and written back, so Men_Exp_Val can
                    // update them by ref. Freq_Conversion then works from these stored values.
                    s = Convert.ToInt32(Math.Round(md_Declarations.Freq_Val[2, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.Freq_Val[3, id]));
                    Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.Freq_Val[2, id] = s;
                    md_Declarations.Freq_Val[3, id] = t;
                    // q is 2 when DUpdate is 1 and 1 otherwise. It doubles the filter frequency
                    // and halves the stored LF gain registers below.
                    q = Convert.ToInt32(Interaction.IIf(md_Declarations.DUpdate[id] == 1, 2, 1));

                    // Freq_Val[1, id] is used right after this call and is multiplied by 1000 at
                    // each use. A value of 250 is therefore treated as 250000 in the band test
                    // below.
                    Freq_Conversion(id);
                    // Picks a power-of-two scale r from the switching frequency in Hz. Below 97656
                    // r is 1, and each doubling of the threshold doubles r, up to 16 at 781250 and
                    // above.
                    if (md_Declarations.Freq_Val[1, id] * 1000 < 97656)
                        r = 1;
                    else if (md_Declarations.Freq_Val[1, id] * 1000 < 195312)
                        r = 2;
                    else if (md_Declarations.Freq_Val[1, id] * 1000 < 390625)
                        r = 4;
                    else if (md_Declarations.Freq_Val[1, id] * 1000 < 781250)
                        r = 8;
                    else
                        r = 16;

                    // Filter_Freq is that frequency times q. For example, 250 with q = 2 gives
                    // 500000. DUpdate[id] comes from the DUpdate case, so that case should run for
                    // this id before Filter.
                    md_Declarations.Filter_Freq[id] = md_Declarations.Freq_Val[1, id] * 1000 * q;
                    // LFG and HFG are single values, not per id, so a later call for another
                    // device overwrites them.
                    md_Declarations.LFG = (float)(r * 5.968 * Math.Pow(10, 6) / (md_Declarations.Freq_Val[1, id] * 1000));
                    // At 250000 with r = 4 (250000 is below 390625): LFG = 4*5968000/250000 =
                    // 95.488 and HFG = 4*373000/250000 = 5.968. If Freq_Val[1, id] is 0, r is 1
                    // and both divisions by zero give infinity in double arithmetic rather than an
                    // exception.
                    md_Declarations.HFG = (float)(r * 3.73 * Math.Pow(10, 5) / (md_Declarations.Freq_Val[1, id] * 1000));

                    // Each compensation set k (k = 0, 1, 2) sits in four consecutive registers
                    // starting at 65025+4k: LF gain at offset 0, zero at +1, pole at +2 and HF
                    // gain at +3. The reads below are grouped by kind, not by set.
                    c = md_Aardvark_RALDAREN.I2C(id, 65026, "R", 7, 0, ref e);
                    // Zero and pole registers are read as unsigned 8-bit values with 8 fractional
                    // bits. For example, a raw value of 128 gives 0.5.
                    md_Declarations.Bu_ZeroFreq[0, id] = (float)(e / Math.Pow(2, 8));
                    c = md_Aardvark_RALDAREN.I2C(id, 65030, "R", 7, 0, ref e);
                    md_Declarations.Bu_ZeroFreq[1, id] = (float)(e / Math.Pow(2, 8));
                    c = md_Aardvark_RALDAREN.I2C(id, 65034, "R", 7, 0, ref e);
                    md_Declarations.Bu_ZeroFreq[2, id] = (float)(e / Math.Pow(2, 8));

                    c = md_Aardvark_RALDAREN.I2C(id, 65027, "R", 7, 0, ref e);
                    md_Declarations.Au_PoleFreq[0, id] = (float)(e / Math.Pow(2, 8));
                    c = md_Aardvark_RALDAREN.I2C(id, 65031, "R", 7, 0, ref e);
                    md_Declarations.Au_PoleFreq[1, id] = (float)(e / Math.Pow(2, 8));
                    c = md_Aardvark_RALDAREN.I2C(id, 65035, "R", 7, 0, ref e);
                    md_Declarations.Au_PoleFreq[2, id] = (float)(e / Math.Pow(2, 8));

                    // Dividing by q means a raw value of 100 is stored as 50 when DUpdate is 1,
                    // and as 100 otherwise.
                    c = md_Aardvark_RALDAREN.I2C(id, 65025, "R", 7, 0, ref e);
                    md_Declarations.Du_LFGain[0, id] = (float)(e / (double)q);
                    c = md_Aardvark_RALDAREN.I2C(id, 65029, "R", 7, 0, ref e);
                    md_Declarations.Du_LFGain[1, id] = (float)(e / (double)q);
                    c = md_Aardvark_RALDAREN.I2C(id, 65033, "R", 7, 0, ref e);
                    md_Declarations.Du_LFGain[2, id] = (float)(e / (double)q);

                    // HF gain registers are stored raw, with no fractional scaling and no division
                    // by q.
                    c = md_Aardvark_RALDAREN.I2C(id, 65028, "R", 7, 0, ref e);
                    md_Declarations.Cu_HFGain[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 65032, "R", 7, 0, ref e);
                    md_Declarations.Cu_HFGain[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 65036, "R", 7, 0, ref e);
                    md_Declarations.Cu_HFGain[2, id] = (int)e;

                    // Only bit 7 of 65122 is taken as the type flag.
                    c = md_Aardvark_RALDAREN.I2C(id, 65122, "R", 7, 7, ref e);
                    md_Declarations.E_Type[id] = (int)e;
                    // Uses the same 8-fractional-bit scaling as the zero and pole registers, so
                    // raw 64 gives 0.25.
                    c = md_Aardvark_RALDAREN.I2C(id, 65120, "R", 7, 0, ref e);
                    md_Declarations.Eu_Freq[0, id] = (float)(e / Math.Pow(2, 8));
                    // The middle entry has no register and is forced to 0.
                    md_Declarations.Eu_Freq[1, id] = 0;
                    c = md_Aardvark_RALDAREN.I2C(id, 65121, "R", 7, 0, ref e);
                    md_Declarations.Eu_Freq[2, id] = (float)(e / Math.Pow(2, 8));

                    // Each converted entry k is built only from raw entry k of the same set, so
                    // the three sets stay independent.
                    md_Declarations.ZeroFreq[0, id] = R_2_ZF(id, md_Declarations.Bu_ZeroFreq[0, id]);
                    md_Declarations.ZeroFreq[1, id] = R_2_ZF(id, md_Declarations.Bu_ZeroFreq[1, id]);
                    md_Declarations.ZeroFreq[2, id] = R_2_ZF(id, md_Declarations.Bu_ZeroFreq[2, id]);

                    md_Declarations.PoleFreq[0, id] = R_2_PF(id, md_Declarations.Au_PoleFreq[0, id]);
                    md_Declarations.PoleFreq[1, id] = R_2_PF(id, md_Declarations.Au_PoleFreq[1, id]);
                    md_Declarations.PoleFreq[2, id] = R_2_PF(id, md_Declarations.Au_PoleFreq[2, id]);

                    md_Declarations.LFGain[0, id] = R_2_LG(id, md_Declarations.Du_LFGain[0, id]);
                    md_Declarations.LFGain[1, id] = R_2_LG(id, md_Declarations.Du_LFGain[1, id]);
                    md_Declarations.LFGain[2, id] = R_2_LG(id, md_Declarations.Du_LFGain[2, id]);

                    // The high-frequency gain depends on pole, zero and the raw gain of the same
                    // index, so those three arrays must be filled first.
                    md_Declarations.HFGain[0, id] = R_2_HG(id, md_Declarations.Au_PoleFreq[0, id], md_Declarations.Bu_ZeroFreq[0, id], md_Declarations.Cu_HFGain[0, id]);
                    md_Declarations.HFGain[1, id] = R_2_HG(id, md_Declarations.Au_PoleFreq[1, id], md_Declarations.Bu_ZeroFreq[1, id], md_Declarations.Cu_HFGain[1, id]);
                    md_Declarations.HFGain[2, id] = R_2_HG(id, md_Declarations.Au_PoleFreq[2, id], md_Declarations.Bu_ZeroFreq[2, id], md_Declarations.Cu_HFGain[2, id]);

                    // Eu_Freq is converted with the same pole-frequency formula as Au_PoleFreq.
                    md_Declarations.EFreq[0, id] = R_2_PF(id, md_Declarations.Eu_Freq[0, id]);
                    // Eu_Freq[1] is always 0 here, so EFreq[1] is whatever R_2_PF returns for an
                    // input of 0.
                    md_Declarations.EFreq[1, id] = R_2_PF(id, md_Declarations.Eu_Freq[1, id]);
                    md_Declarations.EFreq[2, id] = R_2_PF(id, md_Declarations.Eu_Freq[2, id]);
                    break;
                // Keeps bit 1 of 0xFE29. Double NL Gain, FF Enable and SSr_FF take bits 0, 2 and 3
                // of the same register.
                case "LF Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE29, "R", 1, 1, ref e);
                    md_Declarations.LF_Gain[id] = (int)e;
                    break;
            }
            // Second dispatch on the same name. Names matched above never match here, and the
            // reverse also holds.
            switch (Cntrl_Indi)
            {
                // FTS and FTE come from bits 1..0 and bit 2 of 0xFE4A in two separate reads. HFADC
                // and the two overshoot cases take bits 5..3, 6 and 7 of the same register.
                case "FTS":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4A, "R", 1, 0, ref e);
                    md_Declarations.FTS[id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4A, "R", 2, 2, ref e);
                    md_Declarations.FTE[id] = (int)e;
                    break;
                // Splits 0xFE5E into four two-bit fields, from the top down: entry 0 is bits 7..6
                // and entry 3 is bits 1..0. For example, 0xE4 (11 10 01 00) gives 3, 2, 1 and 0.
                case "NL Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5E, "R", 7, 6, ref e);
                    md_Declarations.NL_Gain[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5E, "R", 5, 4, ref e);
                    md_Declarations.NL_Gain[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5E, "R", 3, 2, ref e);
                    md_Declarations.NL_Gain[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5E, "R", 1, 0, ref e);
                    md_Declarations.NL_Gain[3, id] = (int)e;
                    break;
                case "Double NL Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE29, "R", 0, 0, ref e);
                    md_Declarations.Double_NLGain[id] = (int)e;
                    break;
                // Does only the first step of Filter: it refreshes Freq_Val rows 2 and 3 and runs
                // Freq_Conversion, and leaves every loop-compensation table as it was.
                case "SwitchFreq":
                    c = md_Aardvark_RALDAREN.I2C(id, 51, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.Freq_Val[2, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.Freq_Val[3, id]));
                    Men_Exp_Val( e, ref s,ref t);
                    md_Declarations.Freq_Val[2, id] = s;
                    md_Declarations.Freq_Val[3, id] = t;
                    Freq_Conversion(id);

                    break;
                // Takes bit 7 of 65107, and ModH takes bits 6..0 of the same register. The Mod
                // case later reads Full_Bridge[id] to choose its factor h.
                case "Full Bridge":
                    c = md_Aardvark_RALDAREN.I2C(id, 65107, "R", 7, 7, ref e);
                    // IIf evaluates both branches and returns object, so Convert is needed to get
                    // back a bool.
                    md_Declarations.Full_Bridge[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;

                case "OUTA_R":
                    // Bits 15..4 hold the edge count. Each count is 5 units divided by 1000, so a
                    // raw 200 gives 1.0.
                    c = md_Aardvark_RALDAREN.I2C(id, 65037, "R", 15, 4, ref e);
                    // h is a float, so (5 * h) / 1000 keeps the fraction: raw 3 gives 0.015.
                    // Integer division of an int count would truncate that to 0.
                    h = (int)e;
                    md_Declarations.OUTA_T[0, id] = (5 * h) / 1000;
                    break;
                // Each edge case reads one register at 65037 + n. Names ending _R store to row 0
                // and names ending _F store to row 1, all with the same count scaling.
                case "OUTA_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65038, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.OUTA_T[1, id] = (5 * h) / 1000;
                    break;
                case "OUTB_R":
                    c = md_Aardvark_RALDAREN.I2C(id, 65039, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.OUTB_T[0, id] = (5 * h) / 1000;
                    break;
                case "OUTB_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65040, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.OUTB_T[1, id] = (5 * h) / 1000;
                    break;
                case "OUTC_R":
                    c = md_Aardvark_RALDAREN.I2C(id, 65041, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.OUTC_T[0, id] = (5 * h) / 1000;
                    break;
                case "OUTC_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65042, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.OUTC_T[1, id] = (5 * h) / 1000;
                    break;
                case "OUTD_R":
                    c = md_Aardvark_RALDAREN.I2C(id, 65043, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.OUTD_T[0, id] = (5 * h) / 1000;
                    break;
                case "OUTD_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65044, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.OUTD_T[1, id] = (5 * h) / 1000;
                    break;


                // SR1 and SR2 continue the sequence at 65045 to 65048 with the same scaling and
                // the same row rule.
                case "SR1_R":
                    c = md_Aardvark_RALDAREN.I2C(id, 65045, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR1_T[0, id] = (5 * h) / 1000;
                    break;
                case "SR1_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65046, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR1_T[1, id] = (5 * h) / 1000;
                    break;
                case "SR2_R":
                    c = md_Aardvark_RALDAREN.I2C(id, 65047, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR2_T[0, id] = (5 * h) / 1000;
                    break;
                case "SR2_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65048, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR2_T[1, id] = (5 * h) / 1000;
                    break;

                // The L variants use 65049 to 65052, the four registers that ModE and ModS store
                // in slots 8..11 of ModEL and ModSL.
                case "SR1L_R":
                    c = md_Aardvark_RALDAREN.I2C(id, 65049, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR1L_T[0, id] = (5 * h) / 1000;
                    break;
                case "SR1L_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65050, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR1L_T[1, id] = (5 * h) / 1000;
                    break;
                case "SR2L_R":
                    c = md_Aardvark_RALDAREN.I2C(id, 65051, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR2L_T[0, id] = (5 * h) / 1000;
                    break;
                case "SR2L_F":
                    c = md_Aardvark_RALDAREN.I2C(id, 65052, "R", 15, 4, ref e);
                    h = (int)e;
                    md_Declarations.SR2L_T[1, id] = (5 * h) / 1000;
                    break;

                // Takes bits 7..4 of 0xFE5F. LLM and SSr_BSR read bits 3..1 and bit 0 of the same
                // register.
                case "SR_PhaseSpeed":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5F, "R", 7, 4, ref e);
                    md_Declarations.SR_PhaseSpeed[id] = (int)e;
                    break;
                // Keeps bit 7 of 65100 as 0 or 1.
                case "SR_Phase":
                    c = md_Aardvark_RALDAREN.I2C(id, 65100, "R", 7, 7, ref e);
                    md_Declarations.SR_Phase[id] = (int)e;
                    break;

                // Only row 1 of ModH is written here. Row 0 is left as it was.
                case "ModH":
                    c = md_Aardvark_RALDAREN.I2C(id, 65107, "R", 6, 0, ref e);
                    md_Declarations.ModH[1, id] = (int)e;
                    break;

                case "ModE":
                    // h is a float used as a loop counter and rounded for each register address
                    // and index. It covers the twelve registers 65037..65048, the same ones the
                    // OUTx/SRx edge cases read.
                    for (h = 0; h <= 11; h++)
                    {
                        // Register 65037 + h, bit 3. For example, h = 5 reads 65042 into ModE[5].
                        c = md_Aardvark_RALDAREN.I2C(id, (int)Math.Round(65037 + h), "R", 3, 3, ref e);
                        md_Declarations.ModE[(int)Math.Round(h), id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));

                    }
                    // The four registers 65049..65052 are stored in ModEL slots 8..11, not 0..3.
                    for (h = 0; h <= 3; h++)
                    {
                        c = md_Aardvark_RALDAREN.I2C(id, (int)Math.Round(65049 + h), "R", 3, 3, ref e);
                        md_Declarations.ModEL[(int)Math.Round(h + 8), id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    }
                    break;
                // Mirrors ModE but takes bit 2 of each register. Its four later registers also go
                // to slots 8..11, here of ModSL.
                case "ModS":
                    for (h = 0; h <= 11; h++)
                    {
                        c = md_Aardvark_RALDAREN.I2C(id, (int)Math.Round(65037 + h), "R", 2, 2, ref e);
                        md_Declarations.ModS[(int)Math.Round(h), id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));

                    }
                    for (h = 0; h <= 3; h++)
                    {
                        c = md_Aardvark_RALDAREN.I2C(id, (int)Math.Round(65049 + h), "R", 2, 2, ref e);
                        md_Declarations.ModSL[(int)Math.Round(h + 8), id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));

                    }
                    break;

                // Six flags from bits 5..0 of 65097. A field value of 0x21 sets PWMD[0] and
                // PWMD[5] to true and the rest to false.
                case "PWMD":
                    c = md_Aardvark_RALDAREN.I2C(id, 65097, "R", 5, 0, ref e);
                    for (f = 0; f <= 5; f++)
                    {
                        // The mask keeps one bit, and dividing by the same power of two moves it
                        // to the units place. h is therefore exactly 0 or 1, and the float
                        // comparison with 1 on the next line is exact.
                        h = (float)((e & (long)Math.Round(Math.Pow(2, (double)f))) / Math.Pow(2, (double)f));
                        md_Declarations.PWMD[f, id] = Convert.ToBoolean(Interaction.IIf(h == 1, true, false));
                    }
                    break;
                case "DT":
                    // Each of the six registers 0xFE1F..0xFE24 holds two dead-time codes. Bits
                    // 7..4 go to even slots and bits 3..0 to odd slots. Row 1 keeps the code and
                    // row 0 its converted time.
                    for (f = 0; f <= 5; f++)
                    {
                        // Register 0xFE1F + f supplies slot 2f from its high nibble and slot 2f+1
                        // from its low nibble. For example, 0xFE21 feeds slots 4 and 5.
                        c = md_Aardvark_RALDAREN.I2C(id, 0xFE1F + f, "R", 7, 4, ref e);
                        md_Declarations.DT[f * 2, 1, id] = Reg_2_DTCmb(e);
                        // DTCmb_2_Time converts the code already stored in row 1, so row 1 has to
                        // be written before row 0.
                        md_Declarations.DT[f * 2, 0, id] = DTCmb_2_Time(md_Declarations.DT[f * 2, 1, id], id);
                    }
                    for (f = 0; f <= 5; f++)
                    {
                        c = md_Aardvark_RALDAREN.I2C(id, 0xFE1F + f, "R", 3, 0, ref e);
                        md_Declarations.DT[f * 2 + 1, 1, id] = Reg_2_DTCmb(e);
                        md_Declarations.DT[f * 2 + 1, 0, id] = DTCmb_2_Time(md_Declarations.DT[f * 2 + 1, 1, id], id);
                    }
                    break;
                // All three bytes are split into the bit arrays ce, cf and cg, with bit k at index
                // k, before any channel is decoded.
                case "VS Enable":
                    int[] ce = new int[8];
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE26, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        ce[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    int[] cf = new int[8];
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE27, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        cf[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    int[] cg = new int[8];
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE28, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        cg[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));

                    // Each byte packs four enable/select pairs from the top bit down. For channel
                    // f, the enable is bit 7-2f and the select is bit 6-2f. The three registers
                    // feed channels 0..3, 4..7 and 8..11.
                    for (f = 0; f <= 3; f++)
                    {
                        // For channel f = 1 the enable is ce[5] and the select is ce[4]. Channel 5
                        // uses the same two bits of cf, and channel 9 those of cg.
                        md_Declarations.VSBE[(int)f, id] = Convert.ToBoolean(Interaction.IIf(ce[7 - (int)f * 2] == 1, true, false));
                        md_Declarations.VSBS[(int)f, id] = Convert.ToBoolean(Interaction.IIf(ce[6 - (int)f * 2] == 1, true, false));

                        md_Declarations.VSBE[(int)f + 4, id] = Convert.ToBoolean(Interaction.IIf(cf[7 - (int)f * 2] == 1, true, false));
                        md_Declarations.VSBS[(int)f + 4, id] = Convert.ToBoolean(Interaction.IIf(cf[6 - (int)f * 2] == 1, true, false));

                        md_Declarations.VSBE[(int)f + 8, id] = Convert.ToBoolean(Interaction.IIf(cg[7 - (int)f * 2] == 1, true, false));
                        md_Declarations.VSBS[(int)f + 8, id] = Convert.ToBoolean(Interaction.IIf(cg[6 - (int)f * 2] == 1, true, false));
                    }
                    break;
                // Keeps bits 5..0 of 65106, a value from 0 to 63.
                case "SR Delay":
                    c = md_Aardvark_RALDAREN.I2C(id, 65106, "R", 5, 0, ref e);
                    md_Declarations.SR_Delay[id] = (int)e;
                    break;
                // DBE, DBG, DUpdate, OCP Duty and VS Mod each read their own field of 0xFE57: bit
                // 7, bits 5..4, bit 0, bit 6 and bits 2..1.
                case "DBE":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE57, "R", 7, 7, ref e);
                    md_Declarations.DBE[id] = (int)e;
                    break;
                case "DBG":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE57, "R", 5, 4, ref e);
                    md_Declarations.DBG[id] = (int)e;
                    break;
                // Stores the whole byte of 0xFE56 in Duty_bal_ES.
                case "Duty_val_edge":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE56, "R", 7, 0, ref e);
                    md_Declarations.Duty_bal_ES[id] = (int)e;
                    break;
                // This value sets q in the Filter case, so read it before Filter for the same id.
                case "DUpdate":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE57, "R", 0, 0, ref e);
                    md_Declarations.DUpdate[id] = (int)e;
                    break;

                case "OCP Duty":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE57, "R", 6, 6, ref e);
                    md_Declarations.OCP_Duty[id] = (int)e;
                    break;

                // Reads three fields of 0xFE55: bit 6 into Sy_E, bit 1 into Sy_J and bit 0 into
                // Sy_R. The Sync_E, Sync_J, Sync_5 and Sync_P cases read register 65163 into
                // separate tables.
                case "Sync":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE55, "R", 6, 6, ref e);
                    md_Declarations.Sy_E[id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE55, "R", 1, 1, ref e);
                    md_Declarations.Sy_J[id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE55, "R", 0, 0, ref e);
                    md_Declarations.Sy_R[id] = (int)e;
                    break;

                // Four cases share 65053: DTAvgT takes bit 7, ADT_ref bit 6, DTUpdate bits 5..3,
                // and DTScale bits 2..0, which it stores in ADS.
                case "DTUpdate":
                    c = md_Aardvark_RALDAREN.I2C(id, 65053, "R", 5, 3, ref e);
                    md_Declarations.DTUpdate[id] = (int)e;
                    break;
                case "DTAvgT":
                    c = md_Aardvark_RALDAREN.I2C(id, 65053, "R", 7, 7, ref e);
                    md_Declarations.AvgT[id] = (int)e;
                    break;
                case "ADT_ref":
                    c = md_Aardvark_RALDAREN.I2C(id, 65053, "R", 6, 6, ref e);
                    md_Declarations.ADT_ref[id] = (int)e;
                    break;
                case "DTScale":
                    c = md_Aardvark_RALDAREN.I2C(id, 65053, "R", 2, 0, ref e);
                    md_Declarations.ADS[id] = (int)e;
                    break;
                // Keeps the whole byte of 65054.
                case "DTThresh":
                    c = md_Aardvark_RALDAREN.I2C(id, 65054, "R", 7, 0, ref e);
                    md_Declarations.DTThresh[id] = (int)e;
                    break;
                // 0xFE50 is split over seven cases: bit 0 Pulse Skip0, bit 1 Pulse Skip, bit 2
                // PulseSkip_SS, bit 3 EOC_shutdown, bit 4 pulse_kill, bit 5 SR_trans, and bits
                // 7..6 PS_ON_TIME.
                case "Pulse Skip":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE50, "R", 1, 1, ref e);
                    md_Declarations.PulseSkip[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;
                case "Pulse Skip0":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE50, "R", 0, 0, ref e);
                    md_Declarations.PulseSkipZ[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;
                case "PS_ON_TIME":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE50, "R", 7, 6, ref e);
                    md_Declarations.PS_ON_Time[id] = e;
                    break;
                case "PulseSkip_SS":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE50, "R", 2, 2, ref e);
                    // Convert.ToBoolean on an int is true for any nonzero value. For a one-bit
                    // field that matches the e == 1 test the IIf cases use.
                    md_Declarations.PulseSkip_SS[id] = Convert.ToBoolean(e);
                    break;
                case "EOC_shutdown":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE50, "R", 3, 3, ref e);
                    md_Declarations.EOC_shutdown[id] = Convert.ToBoolean(e);
                    break;
                case "pulse_kill":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE50, "R", 4, 4, ref e);
                    md_Declarations.PULSE_KILL[id] = Convert.ToBoolean(e);
                    break;
                case "SR_trans":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE50, "R", 5, 5, ref e);
                    md_Declarations.SR_trans[id] = Convert.ToBoolean(e);
                    break;
                case "Fast_phase_in":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4B, "R", 0, 0, ref e);
                    md_Declarations.Fast_Phase_In[id] = Convert.ToBoolean(e);
                    break;
                case "VS Mod":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE57, "R", 2, 1, ref e);
                    // Row 0 keeps the raw code, and the lookup on the next line indexes with that
                    // stored value.
                    md_Declarations.VSBM[0, id] = e;
                    // Bits 2..1 index the table "160 80 40 20". Raw 0 gives 160 and raw 3 gives
                    // 20.
                    md_Declarations.VSBM[1, id] = Convert.ToInt32(y[md_Declarations.VSBM[0, id]]);
                    break;

                // The *_Flag cases share one layout. Row 0 is a field from a manufacturer
                // register. Rows 1..3 are bits 7..6, 2..0 and 5..3 of the matching PMBus response
                // register.
                case "VOUT_OV Flag":
                    // 0xFE30 holds five fields used as row 0 by the flag cases: VOUT_OV bits 3..0,
                    // VIN_OV bits 7..4, VOUT_UV bits 10..8, VIN_UV bits 13..11 and IOUT_OC_UV bits
                    // 15..14.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE30, "R", 3, 0, ref e);
                    md_Declarations.VOUT_OV_F[0, id] = (int)e;
                    // Worked example: for a response byte of 0xB9 (1011 1001), row 1 is 2 from
                    // bits 7..6, row 2 is 1 from bits 2..0, and row 3 is 7 from bits 5..3.
                    c = md_Aardvark_RALDAREN.I2C(id, 65, "R", 7, 6, ref e);
                    md_Declarations.VOUT_OV_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 65, "R", 2, 0, ref e);
                    md_Declarations.VOUT_OV_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 65, "R", 5, 3, ref e);
                    md_Declarations.VOUT_OV_F[3, id] = (int)e;
                    break;

                // The FAST variants take row 0 from bits 1..0 of a register in 0xFE2C to 0xFE2F,
                // and rows 1 to 3 from a register in 0xFE34 to 0xFE37 instead of a numbered
                // command.
                case "VOUT_OV_FAST Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2F, "R", 1, 0, ref e);
                    md_Declarations.VOUT_OV_FAST_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE34, "R", 7, 6, ref e);
                    md_Declarations.VOUT_OV_FAST_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE34, "R", 2, 0, ref e);
                    md_Declarations.VOUT_OV_FAST_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE34, "R", 5, 3, ref e);
                    md_Declarations.VOUT_OV_FAST_F[3, id] = (int)e;
                    break;
                // Row 0 here is the three-bit field at bits 10..8 of 0xFE30. The response bits
                // come from command 69.
                case "VOUT_UV Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE30, "R", 10, 8, ref e);
                    md_Declarations.VOUT_UV_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 69, "R", 7, 6, ref e);
                    md_Declarations.VOUT_UV_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 69, "R", 2, 0, ref e);
                    md_Declarations.VOUT_UV_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 69, "R", 5, 3, ref e);
                    md_Declarations.VOUT_UV_F[3, id] = (int)e;
                    break;
                // Row 0 is only two bits wide, bits 15..14 of 0xFE30. The response bits come from
                // command 73.
                case "IOUT_OC_UV Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE30, "R", 15, 14, ref e);
                    md_Declarations.IOUT_OC_UV_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 73, "R", 7, 6, ref e);
                    md_Declarations.IOUT_OC_UV_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 73, "R", 2, 0, ref e);
                    md_Declarations.IOUT_OC_UV_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 73, "R", 5, 3, ref e);
                    md_Declarations.IOUT_OC_UV_F[3, id] = (int)e;
                    break;
                case "VIN_OV Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE30, "R", 7, 4, ref e);
                    md_Declarations.VIN_OV_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 86, "R", 7, 6, ref e);
                    md_Declarations.VIN_OV_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 86, "R", 2, 0, ref e);
                    md_Declarations.VIN_OV_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 86, "R", 5, 3, ref e);
                    md_Declarations.VIN_OV_F[3, id] = (int)e;
                    break;
                case "VIN_UV Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE30, "R", 13, 11, ref e);
                    md_Declarations.VIN_UV_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 90, "R", 7, 6, ref e);
                    md_Declarations.VIN_UV_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 90, "R", 2, 0, ref e);
                    md_Declarations.VIN_UV_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 90, "R", 5, 3, ref e);
                    md_Declarations.VIN_UV_F[3, id] = (int)e;
                    break;
                // 0xFE32 holds the row-0 fields for OT (bits 3..0), TON_MAX (bits 7..4) and
                // POUT_OP (bits 11..8).
                case "OT Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE32, "R", 3, 0, ref e);
                    md_Declarations.OT_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 80, "R", 7, 6, ref e);
                    md_Declarations.OT_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 80, "R", 2, 0, ref e);
                    md_Declarations.OT_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 80, "R", 5, 3, ref e);
                    md_Declarations.OT_F[3, id] = (int)e;
                    break;

                case "TON_MAX Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE32, "R", 7, 4, ref e);
                    md_Declarations.TON_MAX_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 99, "R", 7, 6, ref e);
                    md_Declarations.TON_MAX_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 99, "R", 2, 0, ref e);
                    md_Declarations.TON_MAX_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 99, "R", 5, 3, ref e);
                    md_Declarations.TON_MAX_F[3, id] = (int)e;
                    break;
                case "POUT_OP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE32, "R", 11, 8, ref e);
                    md_Declarations.POUT_OP_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 105, "R", 7, 6, ref e);
                    md_Declarations.POUT_OP_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 105, "R", 2, 0, ref e);
                    md_Declarations.POUT_OP_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 105, "R", 5, 3, ref e);
                    md_Declarations.POUT_OP_F[3, id] = (int)e;
                    break;
                // GPIO1 to GPIO4 take consecutive nibbles of 0xFE33, low to high, and their rows 1
                // to 3 from 0xFE39 to 0xFE3C in turn.
                case "GPIO1 Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE33, "R", 3, 0, ref e);
                    md_Declarations.GPIO1_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE39, "R", 7, 6, ref e);
                    md_Declarations.GPIO1_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE39, "R", 2, 0, ref e);
                    md_Declarations.GPIO1_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE39, "R", 5, 3, ref e);
                    md_Declarations.GPIO1_F[3, id] = (int)e;
                    break;
                case "GPIO2 Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE33, "R", 7, 4, ref e);
                    md_Declarations.GPIO2_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3A, "R", 7, 6, ref e);
                    md_Declarations.GPIO2_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3A, "R", 2, 0, ref e);
                    md_Declarations.GPIO2_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3A, "R", 5, 3, ref e);
                    md_Declarations.GPIO2_F[3, id] = (int)e;
                    break;
                case "GPIO3 Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE33, "R", 11, 8, ref e);
                    md_Declarations.GPIO3_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3B, "R", 7, 6, ref e);
                    md_Declarations.GPIO3_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3B, "R", 2, 0, ref e);
                    md_Declarations.GPIO3_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3B, "R", 5, 3, ref e);
                    md_Declarations.GPIO3_F[3, id] = (int)e;
                    break;
                case "GPIO4 Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE33, "R", 15, 12, ref e);
                    md_Declarations.GPIO4_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3C, "R", 7, 6, ref e);
                    md_Declarations.GPIO4_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3C, "R", 2, 0, ref e);
                    md_Declarations.GPIO4_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3C, "R", 5, 3, ref e);
                    md_Declarations.GPIO4_F[3, id] = (int)e;
                    break;
                // 0xFE31 holds the row-0 fields for IOUT_OC (3..0), IOUT_UC (7..4), IIN_OC (11..8)
                // and ISHARE (15..12).
                case "IOUT_OC Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE31, "R", 3, 0, ref e);
                    md_Declarations.IOUT_OC_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 71, "R", 7, 6, ref e);
                    md_Declarations.IOUT_OC_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 71, "R", 2, 0, ref e);
                    md_Declarations.IOUT_OC_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 71, "R", 5, 3, ref e);
                    md_Declarations.IOUT_OC_F[3, id] = (int)e;
                    break;
                case "IOUT_OC_FAST Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2D, "R", 1, 0, ref e);
                    md_Declarations.IOUT_OC_FAST_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE35, "R", 7, 6, ref e);
                    md_Declarations.IOUT_OC_FAST_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE35, "R", 2, 0, ref e);
                    md_Declarations.IOUT_OC_FAST_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE35, "R", 5, 3, ref e);
                    md_Declarations.IOUT_OC_FAST_F[3, id] = (int)e;
                    break;
                case "IOUT_UC Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE31, "R", 7, 4, ref e);
                    md_Declarations.IOUT_UC_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 76, "R", 7, 6, ref e);
                    md_Declarations.IOUT_UC_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 76, "R", 2, 0, ref e);
                    md_Declarations.IOUT_UC_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 76, "R", 5, 3, ref e);
                    md_Declarations.IOUT_UC_F[3, id] = (int)e;
                    break;
                case "IOUT_UC_FAST Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2E, "R", 1, 0, ref e);
                    md_Declarations.IOUT_UC_FAST_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE36, "R", 7, 6, ref e);
                    md_Declarations.IOUT_UC_FAST_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE36, "R", 2, 0, ref e);
                    md_Declarations.IOUT_UC_FAST_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE36, "R", 5, 3, ref e);
                    md_Declarations.IOUT_UC_FAST_F[3, id] = (int)e;
                    break;

                case "IIN_OC Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE31, "R", 11, 8, ref e);
                    md_Declarations.IIN_OC_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 92, "R", 7, 6, ref e);
                    md_Declarations.IIN_OC_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 92, "R", 2, 0, ref e);
                    md_Declarations.IIN_OC_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 92, "R", 5, 3, ref e);
                    md_Declarations.IIN_OC_F[3, id] = (int)e;
                    break;

                case "IIN_OC_FAST Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2C, "R", 1, 0, ref e);
                    md_Declarations.IIN_OC_FAST_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE37, "R", 7, 6, ref e);
                    md_Declarations.IIN_OC_FAST_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE37, "R", 2, 0, ref e);
                    md_Declarations.IIN_OC_FAST_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE37, "R", 5, 3, ref e);
                    md_Declarations.IIN_OC_FAST_F[3, id] = (int)e;
                    break;

                case "ISHARE Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE31, "R", 15, 12, ref e);
                    md_Declarations.ISHARE_F[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE38, "R", 7, 6, ref e);
                    md_Declarations.ISHARE_F[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE38, "R", 2, 0, ref e);
                    md_Declarations.ISHARE_F[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE38, "R", 5, 3, ref e);
                    md_Declarations.ISHARE_F[3, id] = (int)e;
                    break;
                // Keeps bits 1..0 of 0xFE62. Temp_hyst and Low_temp_thres read bits 3..2 and 6..4
                // of the same register.
                case "Temp Sensing Point":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE62, "R", 1, 0, ref e);
                    md_Declarations.Temp_Sensing_Point[id] = (int)e;
                    break;
                // Takes bits 7..4 of 0xFE67, and Temp Sense Aveg takes bits 2..0. The CS1 Trim
                // case reads the whole byte.
                case "HF ADC Samp":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE67, "R", 7, 4, ref e);
                    md_Declarations.HF_ADC[id] = (int)e;
                    break;
                case "Temp Sense Aveg":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE67, "R", 2, 0, ref e);
                    md_Declarations.Temp_Sense_Aveg[id] = (int)e;
                    break;
                // Between them, five cases cover all of 0xFE5A: Rev Diode Temp Enable takes bit 7,
                // Temp Resolution bits 6..5, DOSA Enable bit 4, Level Shift Temp bit 3 and Current
                // Source Temp bits 2..0.
                case "Temp Resolution":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5A, "R", 6, 5, ref e);
                    md_Declarations.Temp_Sense_Res[id] = (int)e;
                    break;

                // Fills two pairs from 0xFE3E: bits 2..0 and bit 3 go to VO_Time_Unit rows 0 and
                // 1, and bits 6..4 and bit 7 go to I_Time_Unit rows 0 and 1.
                case "Time Unit":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3E, "R", 2, 0, ref e);
                    md_Declarations.VO_Time_Unit[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3E, "R", 3, 3, ref e);
                    md_Declarations.VO_Time_Unit[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3E, "R", 6, 4, ref e);
                    md_Declarations.I_Time_Unit[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3E, "R", 7, 7, ref e);
                    md_Declarations.I_Time_Unit[1, id] = (int)e;
                    break;
                // Keeps bits 1..0 of 0xFE3F, a value from 0 to 3.
                case "Watchdog Timer":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3F, "R", 1, 0, ref e);
                    md_Declarations.Watchdog_Timer[id] = e;
                    break;
                // Entry k is bit k of 0xFE3D, for k = 0 to 5, read with six single-bit transfers.
                // c reports only the bit 5 read.
                case "PWM_Mask":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3D, "R", 0, 0, ref e);
                    md_Declarations.PWM_Mask[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3D, "R", 1, 1, ref e);
                    md_Declarations.PWM_Mask[1, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3D, "R", 2, 2, ref e);
                    md_Declarations.PWM_Mask[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3D, "R", 3, 3, ref e);
                    md_Declarations.PWM_Mask[3, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3D, "R", 4, 4, ref e);
                    md_Declarations.PWM_Mask[4, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE3D, "R", 5, 5, ref e);
                    md_Declarations.PWM_Mask[5, id] = (int)e;
                    break;


                // CONTROL Pol, HW Stop and HW/SW Type are bit 1, bit 0 and bits 4..2 of command 2.
                // SW On/Off reads bits 7..6 of command 1.
                case "CONTROL Pol":
                    c = md_Aardvark_RALDAREN.I2C(id, 2, "R", 1, 1, ref e);
                    md_Declarations.Cont_Pol[id] = (int)e;
                    break;
                case "SW On/Off":
                    c = md_Aardvark_RALDAREN.I2C(id, 1, "R", 7, 6, ref e);
                    // A raw value of 3 in bits 7..6 is shown as 0. The values 0, 1 and 2 pass
                    // through.
                    md_Declarations.SW_On_Off[id] = Convert.ToInt32(Interaction.IIf(e == 3, 0, e));
                    break;
                case "HW Stop":
                    c = md_Aardvark_RALDAREN.I2C(id, 2, "R", 0, 0, ref e);
                    md_Declarations.HW_Stop[id] = (int)e;
                    break;
                case "HW/SW Type":
                    c = md_Aardvark_RALDAREN.I2C(id, 2, "R", 4, 2, ref e);
                    md_Declarations.HW_SW_Type[id] = (int)e;
                    break;


                // The overshoot cases take bit 7 and bit 6 of 0xFE4A, which the FTS and HFADC
                // cases also read.
                case "Overshoot Protection":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4A, "R", 7, 7, ref e);
                    md_Declarations.OS_Protect_dis[id] = (int)e;
                    break;
                case "Overshoot Protection Speed":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4A, "R", 6, 6, ref e);
                    md_Declarations.OS_protect_speed[id] = (int)e;
                    break;
                // Keeps bits 5..4 of 0xFE5D.
                case "Slew_Rate":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5D, "R", 5, 4, ref e);
                    md_Declarations.slew_rate[id] = (int)e;
                    break;
                // Keeps bits 7..5 of command 0x10, stored as uint.
                case "Write_protect":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x10, "R", 7, 5, ref e);
                    md_Declarations.write_protect[id] = (uint)e;
                    break;


                // These calibration cases pass table cells straight to Men_Exp_Val by ref, so rows
                // 0 and 1 at column id are updated in place. The return value is dropped, except
                // in IOUT_Cal_Gain, which rounds it into row 2.
                case "IIN_Cal_Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE59, "R", 15, 0, ref e);
                    Men_Exp_Val(e, ref md_Declarations.IIN_Cal_Gain[0, id], ref md_Declarations.IIN_Cal_Gain[1, id]);
                    break;
                case "VIN_Scale_Monitor":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE58, "R", 15, 0, ref e);
                    Men_Exp_Val(e, ref md_Declarations.VIN_Scale_Monitor[0, id], ref md_Declarations.VIN_Scale_Monitor[1, id]);
                    break;
                case "IOUT_Cal_Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x38, "R", 15, 0, ref e);
                    // Math.Round rounds halves to even, so a return of 2.5 is stored as 2 and 3.5
                    // as 4.
                    md_Declarations.IOUT_Cal_Gain[2, id] = Convert.ToInt32(Math.Round(Men_Exp_Val(e, ref md_Declarations.IOUT_Cal_Gain[0, id], ref md_Declarations.IOUT_Cal_Gain[1, id])));
                    break;
                case "IOUT_Cal_Offset":
                    c = md_Aardvark_RALDAREN.I2C(id, 57, "R", 15, 0, ref e);
                    Men_Exp_Val(e, ref md_Declarations.IOUT_Cal_Offset[0, id], ref md_Declarations.IOUT_Cal_Offset[1, id]);
                    break;

                case "VOUT_Scale_Monitor":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x2A, "R", 15, 0, ref e);
                    Men_Exp_Val(e, ref md_Declarations.VOUT_Scale_Monitor[0, id], ref md_Declarations.VOUT_Scale_Monitor[1, id]);
                    break;
                case "VOUT_Scale_Loop":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x29, "R", 15, 0, ref e);
                    Men_Exp_Val(e, ref md_Declarations.VOUT_Scale_Loop[0, id], ref md_Declarations.VOUT_Scale_Loop[1, id]);
                    break;


                // Refreshes only the exponent. The Output_Voltage, VOUT_COMMAND and voltage limit
                // cases reload it themselves before scaling.
                case "VOUT_EXP":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    break;
                // Stores only the exponent, bits 15..11, of three current limits into row 0 of
                // their tables: command 0x46 (70), 74 (0x4A) and 75 (0x4B). These are the commands
                // that IOUT_OC_FAULT_LIMIT, IOUT_OC_WARN_LIMIT and IOUT_UC_FAULT_LIMIT read in
                // full and load into s from row 0.
                case "IOUT_LIMITS_EXP":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x46, "R", 15, 11, ref e);
                    md_Declarations.IOUT_OC_FAULT_LIMIT[0, id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 74, "R", 15, 11, ref e);
                    md_Declarations.IOUT_OC_WARN_LIMIT[0, id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 75, "R", 15, 11, ref e);
                    md_Declarations.IOUT_UC_FAULT_LIMIT[0, id] = Compliment("G", e, 5);
                    break;

                // The mantissa from command 33 is scaled unsigned: raw 6144 at exponent -9 gives
                // 12.0, and raw 0 gives 0 whatever the exponent.
                case "VOUT_COMMAND":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 33, "R", 15, 0, ref e);
                    md_Declarations.VOUT_COMMAND[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                case "VOUT_TRIM":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 34, "R", 15, 0, ref e);
                    // TRIM and CAL_OFFSET are signed 16-bit mantissas, unlike VOUT_COMMAND and the
                    // limits, which are taken unsigned.
                    i = Compliment("G", e, 16);
                    // Example at exponent -9: raw 0xFF00 decodes to -256 and scales to -0.5, while
                    // raw 0x0100 gives +0.5.
                    md_Declarations.VOUT_TRIM[id] = i * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                case "VOUT_CAL_OFFSET":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x23, "R", 15, 0, ref e);
                    i = Compliment("G", e, 16);
                    md_Declarations.VOUT_CAL_OFFSET[id] = i * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                // Same scaling as VOUT_COMMAND, from command 36.
                case "VOUT_MAX":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 36, "R", 15, 0, ref e);
                    md_Declarations.VOUT_MAX[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;

                // Loads s and t from rows 0 and 1, rounded to int, so Men_Exp_Val starts from the
                // stored split. The return goes to row 2 and the updated s and t go back to rows 0
                // and 1.
                case "VOUT_DROOP":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x28, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.VOUT_DROOP[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.VOUT_DROOP[1, id]));
                    md_Declarations.VOUT_DROOP[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.VOUT_DROOP[0, id] = s;
                    md_Declarations.VOUT_DROOP[1, id] = t;
                    break;

                // Keeps bits 1..0 of 0xFE65. Snubber Select and Vout_trans_dis take bit 7 and bit
                // 2 of the same register.
                case "VOUT_DROOP_SMPL":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE65, "R", 1, 0, ref e);
                    md_Declarations.VOUT_DROOP_SMPL_R[id] = (int)e;
                    break;
                case "Snubber Select":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE65, "R", 7, 7, ref e);
                    md_Declarations.Snubber_select[id] = (uint)e;
                    break;
                // Same load, call and copy-back as VOUT_DROOP, using command 0x27 and the
                // vout_trans rows.
                case "VOUT_Trans":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x27, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.vout_trans[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.vout_trans[1, id]));
                    md_Declarations.vout_trans[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.vout_trans[0, id] = s;
                    md_Declarations.vout_trans[1, id] = t;
                    break;
                // The four VOUT fault and warning limits (commands 0x40, 0x42, 0x43 and 0x44) each
                // reload the exponent and scale an unsigned 16-bit mantissa. Raw 0xFFFF at
                // exponent -9 gives about 127.998.
                case "VOUT_OV_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x40, "R", 15, 0, ref e);
                    md_Declarations.VOUT_OV_FAULT_LIMIT[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                case "VOUT_OV_WARN_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x42, "R", 15, 0, ref e);
                    md_Declarations.VOUT_OV_WARN_LIMIT[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                case "VOUT_UV_WARN_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x43, "R", 15, 0, ref e);
                    md_Declarations.VOUT_UV_WARN_LIMIT[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                case "VOUT_UV_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x44, "R", 15, 0, ref e);
                    md_Declarations.VOUT_UV_FAULT_LIMIT[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                // The limit at 0x48 is also scaled with the VOUT exponent, like the voltage
                // limits.
                case "IOUT_OC_LV_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x48, "R", 15, 0, ref e);
                    md_Declarations.IOUT_OC_LV_FAULT_LIMIT[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                // Row 1 keeps the six-bit code from bits 7..2 of 0xFE2F. Row 2 keeps what
                // VOUT_OV_FAST_SETTING_Conv returns for it in the "G" direction. Bits 1..0 of this
                // register belong to the VOUT_OV_FAST Flag case.
                case "VOUT_OV_FAST_SETTING":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2F, "R", 7, 2, ref e);
                    md_Declarations.VOUT_OV_FAST_SETTING[1, id] = (int)e;
                    md_Declarations.VOUT_OV_FAST_SETTING[2, id] = VOUT_OV_FAST_SETTING_Conv((int)e, id, "G");
                    break;
                // VOUT_SR and VS Slew Rate both store into VSR[id], from bits 2..0 of 0xFE7F and
                // of 65247, so VSR holds the result of whichever case ran last.
                case "VOUT_SR":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE7F, "R", 2, 0, ref e);
                    md_Declarations.VSR[id] = e;
                    break;


                // Keeps bits 3..2 of 0xFE4D.
                case "VOV_Sampling":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4D, "R", 3, 2, ref e);
                    md_Declarations.VOV_Sampling[id] = (int)e;
                    break;
                // PGOOD ON and PGOOD OFF scale commands 0x5E and 0x5F with a freshly read VOUT
                // exponent, just as the voltage limits do.
                case "PGOOD ON":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x5E, "R", 15, 0, ref e);
                    md_Declarations.PGOOD_ON[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                case "PGOOD OFF":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x20, "R", 4, 0, ref e);
                    md_Declarations.VOUT_EXP[id] = Compliment("G", e, 5);
                    c = md_Aardvark_RALDAREN.I2C(id, 0x5F, "R", 15, 0, ref e);
                    md_Declarations.PGOOD_OFF[id] = e * (float)Math.Pow(2, md_Declarations.VOUT_EXP[id]);
                    break;
                // Rewrites the over-temperature fault limit when its stored exponent differs from
                // the one EXP_Select picks for the External_Temperature_1 value in row 2. The
                // limit in real units is kept, and only the exponent/mantissa split changes. For
                // example, a mantissa of 100 at exponent -1 is 50.0; moved to exponent -2, it is
                // rewritten as mantissa 200.
                case "OT_FAULT_LIMIT":
                    // Only the five exponent bits are read at first. The mantissa is read only
                    // when a rewrite is needed, and once more at the end.
                    c = md_Aardvark_RALDAREN.I2C(id, 0x4F, "R", 15, 11, ref e);
                    md_Declarations.OT_FAULT_LIMIT[0, id] = Compliment("G", e, 5);
                    // EXP_Select gets row 2 of External_Temperature_1, not the row 0 that the
                    // External_Temperature_1 case writes, together with the constant 1023. Its
                    // result is compared with the exponent just read.
                    g = EXP_Select(md_Declarations.External_Temperature_1[2, id], 1023);
                    if (md_Declarations.OT_FAULT_LIMIT[0, id] != g)
                    {
                        // The old mantissa has to be read and scaled with the old exponent before
                        // row 0 is overwritten. Once the exponent changes, the old real value can
                        // no longer be rebuilt.
                        c = md_Aardvark_RALDAREN.I2C(id, 0x4F, "R", 10, 0, ref e);
                        md_Declarations.OT_FAULT_LIMIT[1, id] = Compliment("G", e, 11);
                        md_Declarations.OT_FAULT_LIMIT[2, id] = (float)(md_Declarations.OT_FAULT_LIMIT[1, id] * Math.Pow(2, md_Declarations.OT_FAULT_LIMIT[0, id]));

                        md_Declarations.OT_FAULT_LIMIT[0, id] = g;
                        // The new mantissa is the real value divided by 2^newExp. If the new
                        // exponent is smaller, the mantissa grows and may no longer fit the 11-bit
                        // field.
                        md_Declarations.OT_FAULT_LIMIT[1, id] = (float)(md_Declarations.OT_FAULT_LIMIT[2, id] / Math.Pow(2, md_Declarations.OT_FAULT_LIMIT[0, id]));

                        // Both fields are converted back to raw two's-complement form with the "R"
                        // direction of Compliment, then packed into one 16-bit word by CMB_E_M.
                        // The exponent sits in bits 15..11 and the mantissa in bits 10..0.
                        g = Compliment("R", md_Declarations.OT_FAULT_LIMIT[0, id], 5);
                        // Worked through: exponent -2 becomes 30 in five-bit two's complement, and
                        // mantissa 200 stays 200. The packed word is therefore 30*2048 + 200 =
                        // 61640.
                        e = (int)Math.Round(Compliment("R", md_Declarations.OT_FAULT_LIMIT[1, id], 11));
                        e = Convert.ToInt32(CMB_E_M((int)Math.Round(g), (int)e));

                        // This is one of the method's two writes. The full 16-bit field is
                        // written, so exponent and mantissa are replaced together.
                        c = md_Aardvark_RALDAREN.I2C(id, 0x4F, "W", 15, 0, ref e);
                    }
                    // Reads the limit back after any rewrite, so row 1 and row 2 reflect what the
                    // device holds, not the value computed above. Row 0 still holds the exponent
                    // chosen here, not one read back.
                    c = md_Aardvark_RALDAREN.I2C(id, 0x4F, "R", 10, 0, ref e);
                    md_Declarations.OT_FAULT_LIMIT[1, id] = Compliment("G", e, 11);
                    md_Declarations.OT_FAULT_LIMIT[2, id] = (float)(md_Declarations.OT_FAULT_LIMIT[1, id] * Math.Pow(2, md_Declarations.OT_FAULT_LIMIT[0, id]));
                    break;
                // Same exponent realignment as OT_FAULT_LIMIT, applied to the warning limit at
                // command 0x51.
                case "OT_WARN_LIMIT":
                    // Reads the same exponent field, bits 15..11, from command 0x51.
                    c = md_Aardvark_RALDAREN.I2C(id, 0x51, "R", 15, 11, ref e);
                    md_Declarations.OT_WARN_LIMIT[0, id] = Compliment("G", e, 5);
                    g = EXP_Select(md_Declarations.External_Temperature_1[2, id], 1023);
                    if (md_Declarations.OT_WARN_LIMIT[0, id] != g)
                    {
                        c = md_Aardvark_RALDAREN.I2C(id, 0x51, "R", 10, 0, ref e);
                        md_Declarations.OT_WARN_LIMIT[1, id] = Compliment("G", e, 11);
                        md_Declarations.OT_WARN_LIMIT[2, id] = (float)(md_Declarations.OT_WARN_LIMIT[1, id] * Math.Pow(2, md_Declarations.OT_WARN_LIMIT[0, id]));

                        md_Declarations.OT_WARN_LIMIT[0, id] = g;
                        md_Declarations.OT_WARN_LIMIT[1, id] = (float)(md_Declarations.OT_WARN_LIMIT[2, id] / Math.Pow(2, md_Declarations.OT_WARN_LIMIT[0, id]));

                        g = Compliment("R", md_Declarations.OT_WARN_LIMIT[0, id], 5);
                        e = (int)Math.Round(Compliment("R", md_Declarations.OT_WARN_LIMIT[1, id], 11));
                        e = Convert.ToInt32(CMB_E_M((int)Math.Round(g), (int)e));
                        c = md_Aardvark_RALDAREN.I2C(id, 0x51, "W", 15, 0, ref e);
                    }
                    c = md_Aardvark_RALDAREN.I2C(id, 0x51, "R", 10, 0, ref e);
                    md_Declarations.OT_WARN_LIMIT[1, id] = Compliment("G", e, 11);
                    md_Declarations.OT_WARN_LIMIT[2, id] = (float)(md_Declarations.OT_WARN_LIMIT[1, id] * Math.Pow(2, md_Declarations.OT_WARN_LIMIT[0, id]));
                    break;
                case "Level Shift Temp":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5A, "R", 3, 3, ref e);
                    // Inverted: register bit 1 is stored as 0, and 0 as 1.
                    md_Declarations.Level_Shift_Temp[id] = Convert.ToInt32(Interaction.IIf(e == 1, 0, 1));
                    break;
                // Keeps bits 2..0 of 0xFE5A.
                case "Current Source Temp":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5A, "R", 2, 0, ref e);
                    md_Declarations.Current_Source_Temp[id] = (int)e;
                    break;
                case "Rev Diode Temp Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5A, "R", 7, 7, ref e);
                    md_Declarations.Rev_diode_temp[id] = (int)e;
                    break;
                case "DOSA Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5A, "R", 4, 4, ref e);
                    md_Declarations.DOSA_Enable[id] = (int)e;
                    break;
                case "Low_temp_thres":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE62, "R", 6, 4, ref e);
                    md_Declarations.Low_temp_thres[0, id] = (int)e;
                    // Bits 6..4 index the offset table. Raw 0 gives 0, and raw 1..7 give -14 up to
                    // 10 in steps of 4.
                    y = "0 -14 -10 -6 -2 2 6 10".Split(" ");
                    // Raw 3 gives -6 and raw 7 gives 10. Row 0 keeps the raw code.
                    md_Declarations.Low_temp_thres[1, id] = Convert.ToInt32(y[md_Declarations.Low_temp_thres[0, id]]);
                    break;
                case "Temp_hyst":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE62, "R", 3, 2, ref e);
                    md_Declarations.Temp_hyst[0, id] = (int)e;
                    // Raw 0 to 3 gives 5, 10, 15 or 20, so raw 2 gives 15.
                    y = "5 10 15 20".Split(" ");
                    md_Declarations.Temp_hyst[1, id] = Convert.ToInt32(y[md_Declarations.Temp_hyst[0, id]]);
                    break;
                // Between them, six cases cover all of 0xFE4F: CS2_Range_Reg bit 0, CS2 Sensing
                // bit 1, Constant Current Enable bit 2, CBC_Protect bit 3, FOC Timeout bits 6..4
                // and Constant Current Average bit 7.
                case "CBC_Protect":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4F, "R", 3, 3, ref e);
                    md_Declarations.CBC_Protect[id] = (int)e;
                    break;


                // Same load, call and copy-back as VOUT_DROOP. Row 0 may already hold the exponent
                // stored by IOUT_LIMITS_EXP.
                case "IOUT_OC_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x46, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.IOUT_OC_FAULT_LIMIT[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.IOUT_OC_FAULT_LIMIT[1, id]));
                    md_Declarations.IOUT_OC_FAULT_LIMIT[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.IOUT_OC_FAULT_LIMIT[0, id] = s;
                    md_Declarations.IOUT_OC_FAULT_LIMIT[1, id] = t;
                    break;
                case "IOUT_OC_WARN_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x4A, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.IOUT_OC_WARN_LIMIT[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.IOUT_OC_WARN_LIMIT[1, id]));
                    md_Declarations.IOUT_OC_WARN_LIMIT[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.IOUT_OC_WARN_LIMIT[0, id] = s;
                    md_Declarations.IOUT_OC_WARN_LIMIT[1, id] = t;
                    break;
                case "IOUT_UC_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x4B, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.IOUT_UC_FAULT_LIMIT[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.IOUT_UC_FAULT_LIMIT[1, id]));
                    md_Declarations.IOUT_UC_FAULT_LIMIT[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.IOUT_UC_FAULT_LIMIT[0, id] = s;
                    md_Declarations.IOUT_UC_FAULT_LIMIT[1, id] = t;
                    break;

                case "CS2 Sensing":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4F, "R", 1, 1, ref e);
                    md_Declarations.CS2_Sense[id] = (int)e;
                    break;
                case "CS2_Range_Reg":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4F, "R", 0, 0, ref e);
                    md_Declarations.CS2_Range_Reg[id] = (int)e;
                    break;
                // Row 1 keeps the code from bits 7..2 of 0xFE2D, and row 2 keeps
                // IOUT_OC_FAST_SETTING_CONV's result for it in the "G" direction. The UC variant
                // on 0xFE2E keeps only the code in row 1.
                case "IOUT_OC_FAST_SETTING":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2D, "R", 7, 2, ref e);
                    md_Declarations.IOUT_OC_FAST_SETTING[1, id] = (int)e;
                    md_Declarations.IOUT_OC_FAST_SETTING[2, id] = IOUT_OC_FAST_SETTING_CONV((int)e, id, "G");
                    break;
                case "IOUT_UC_FAST_SETTING":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2E, "R", 7, 2, ref e);
                    md_Declarations.IOUT_UC_FAST_SETTING[1, id] = (int)e;
                    break;
                // Keeps bit 1 of 0xFE2E.
                case "IOUT_UC_FAST_POLE":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2E, "R", 1, 1, ref e);
                    md_Declarations.IOUT_UC_FAST_POLE[id] = (int)e;
                    break;
                // Treating e as the right-aligned field of bits 6..1, as the other cases do, entry
                // f holds register bit f+1. A field of 0b000101 sets LLMD[0] and LLMD[2].
                case "LLMD":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4C, "R", 6, 1, ref e);
                    for (f = 0; f <= 5; f++)
                    {
                        h = (float)((e & (long)Math.Round(Math.Pow(2, (double)f))) / Math.Pow(2, (double)f));
                        md_Declarations.LLMD[f, id] = (int)Math.Round((double)h);
                    }
                    break;
                // 0xFE4B is split among DLLM (bits 7..5), LLMS (bits 4..3), LLMH (bits 2..1) and
                // Fast_phase_in (bit 0).
                case "LLMS":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4B, "R", 4, 3, ref e);
                    md_Declarations.LLMS[id] = (int)e;
                    break;
                case "LLM":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5F, "R", 3, 1, ref e);
                    md_Declarations.LLM[id] = (int)e;
                    break;
                // Keeps bits 7..5 of 0xFE5C. Diode_Emu_E and SR Toggle take bit 1 and bit 0 of the
                // same register.
                case "LLD":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5C, "R", 7, 5, ref e);
                    md_Declarations.LLD[id] = (int)e;
                    break;
                case "LLMH":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4B, "R", 2, 1, ref e);
                    md_Declarations.LLMH[id] = (int)e;
                    break;
                case "DLLM":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4B, "R", 7, 5, ref e);
                    md_Declarations.DLLM[id] = (int)e;
                    break;
                // Keeps bits 7..6 of 0xFE52.
                case "UCB":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE52, "R", 7, 6, ref e);
                    md_Declarations.UCB[id] = (int)e;
                    break;

                case "Constant Current Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4F, "R", 2, 2, ref e);
                    md_Declarations.Constant_Current_E[id] = (int)e;
                    break;
                case "Constant Current Average":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4F, "R", 7, 7, ref e);
                    md_Declarations.Constant_Current_A[id] = (int)e;
                    break;
                case "FOC Timeout":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4F, "R", 6, 4, ref e);
                    md_Declarations.FOC_Timeout[id] = (int)e;
                    break;

                case "Diode_Emu_E":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5C, "R", 1, 1, ref e);
                    md_Declarations.Diode_Emu_E[id] = (int)e;
                    break;
                case "SR Toggle":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5C, "R", 0, 0, ref e);
                    md_Declarations.SR_Toggle[id] = (int)e;
                    break;

                case "IIN_FAST_OC_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2C, "R", 2, 2, ref e);
                    // Row 1 keeps the raw bit. With Input_Current[1, id] at 10, row 2 becomes 12
                    // when the bit is 0 and 2.5 when it is 1. IIf evaluates both products before
                    // choosing.
                    md_Declarations.IIN_FAST_OC_FAULT_LIMIT[1, id] = (int)e;
                    // Bit 2 picks a factor of Input_Current row 1. A 0 gives 1.2 times it and a 1
                    // gives 0.25 times it.
                    md_Declarations.IIN_FAST_OC_FAULT_LIMIT[2, id] = Convert.ToSingle(Interaction.IIf(e == 0, 1.2 * md_Declarations.Input_Current[1, id], 0.25 * md_Declarations.Input_Current[1, id]));
                    break;
                // Same load, call and copy-back as VOUT_DROOP, from command 0x5B.
                case "IIN_OC_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x5B, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.IIN_OC_FAULT_LIMIT[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.IIN_OC_FAULT_LIMIT[1, id]));
                    md_Declarations.IIN_OC_FAULT_LIMIT[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.IIN_OC_FAULT_LIMIT[0, id] = s;
                    md_Declarations.IIN_OC_FAULT_LIMIT[1, id] = t;
                    break;

                // 0xFE4E is split into blanking (bits 6..4), bypass (bit 3) and timeout (bits
                // 2..0). Only the bypass is stored as bool.
                case "CS1 F Blanking":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4E, "R", 6, 4, ref e);
                    md_Declarations.CS1_F_Blanking[id] = (int)e;
                    break;
                case "CS1 F Timeout":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4E, "R", 2, 0, ref e);
                    md_Declarations.CS1_F_Timeout[id] = (int)e;
                    break;
                case "CS1 F Bypass":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4E, "R", 3, 3, ref e);
                    md_Declarations.CS1_F_Bypass[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;

                // 0xFE25 feeds VSB Enable (bit 6), VSB Blanking (bit 5), SSr_VSB (bit 4), VSB2
                // Enable (bit 3) and VSB Gain (bits 1..0).
                case "VSB Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE25, "R", 6, 6, ref e);
                    md_Declarations.VSB_Enable[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;
                case "VSB Blanking":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE25, "R", 5, 5, ref e);
                    md_Declarations.VSB_Blanking[id] = (int)e;
                    break;
                case "VSB Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE25, "R", 1, 0, ref e);
                    md_Declarations.VSB_Gain[id] = (int)e;
                    break;
                // Reads bit 0 of four registers two addresses apart, 0xFE0D to 0xFE13, one per
                // transfer.
                case "VSB Edge":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE0D, "R", 0, 0, ref e);
                    l[0] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE0F, "R", 0, 0, ref e);
                    l[1] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE11, "R", 0, 0, ref e);
                    l[2] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE13, "R", 0, 0, ref e);
                    l[3] = (int)e;
                    // Bit 0 of four registers forms a 4-bit pattern. Patterns 3, 5, 9, 6, 10 and
                    // 12 map to codes 0..5. Any other pattern leaves code 4. h still holds a value
                    // from any earlier loop, so it starts wherever that left off.
                    for (f = 0; f <= 3; f++)
                        h = (float)(h + l[f] * Math.Pow(2, (double)f));
                    // Example: l = {1, 0, 1, 0} sums to 5, which gives code 1. Pattern 10 also
                    // gives 4, the same as the starting value.
                    md_Declarations.VSB_Edge[id] = 4;
                    if (h == 3)
                        md_Declarations.VSB_Edge[id] = 0;
                    if (h == 5)
                        md_Declarations.VSB_Edge[id] = 1;
                    if (h == 9)
                        md_Declarations.VSB_Edge[id] = 2;
                    if (h == 6)
                        md_Declarations.VSB_Edge[id] = 3;
                    if (h == 10)
                        md_Declarations.VSB_Edge[id] = 4;
                    if (h == 12)
                        md_Declarations.VSB_Edge[id] = 5;
                    break;
                case "VSB2 Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE25, "R", 3, 3, ref e);
                    md_Declarations.VSB2_Enable[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;

                // Entry k is bit k of 0xFE46, so 0x8001 sets entries 0 and 15. Blank During Soft
                // Stop does the same with 0xFE47.
                case "Blank During Soft Start":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE46, "R", 15, 0, ref e);
                    for (f = 0; f <= 15; f++)
                        md_Declarations.Blank_SStr[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    break;

                // The TON and TOFF timing cases (commands 96 to 98 and 100 to 102) keep only bits
                // 10..0, the mantissa. The exponent bits of these commands are not read.
                case "TON_RISE":
                    c = md_Aardvark_RALDAREN.I2C(id, 97, "R", 10, 0, ref e);
                    md_Declarations.TONRISE[id] = (int)e;
                    break;
                case "TON_DELAY":
                    c = md_Aardvark_RALDAREN.I2C(id, 96, "R", 10, 0, ref e);
                    md_Declarations.TONDELAY[id] = (int)e;
                    break;
                case "TON_MAX_FAULT":
                    c = md_Aardvark_RALDAREN.I2C(id, 98, "R", 10, 0, ref e);
                    md_Declarations.TONMAX_FAULT[id] = (int)e;
                    break;
                // Between them, six cases cover all of 0xFE51: bit 0 SSr_Precharge, bit 1
                // SSr_DisLLFilter, bit 2 SSr_ForceSSFilter, bits 5..3 SSr_SRPhaseSpeed, bit 6
                // SSt_VoltOther and bit 7 SSt_Current.
                case "SSr_Precharge":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE51, "R", 0, 0, ref e);
                    md_Declarations.SSr_Precharge[id] = (int)e;
                    break;
                case "SSr_DisLLFilter":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE51, "R", 1, 1, ref e);
                    md_Declarations.SSr_DisLLFilter[id] = (int)e;
                    break;
                case "SSr_ForceSSFilter":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE51, "R", 2, 2, ref e);
                    md_Declarations.SSr_ForceSSFilter[id] = (int)e;
                    break;

                // Stores bit 4 of 0xFE25 in SSr_DisVSB. SSr_FF below stores bit 3 of 0xFE29 in
                // SSr_DisFF.
                case "SSr_VSB":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE25, "R", 4, 4, ref e);
                    md_Declarations.SSr_DisVSB[id] = (int)e;
                    break;
                case "SSr_FF":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE29, "R", 3, 3, ref e);
                    md_Declarations.SSr_DisFF[id] = (int)e;
                    break;
                case "SSr_BSR":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE5F, "R", 0, 0, ref e);
                    md_Declarations.SSr_BSR[id] = (int)e;
                    break;
                case "Blank During Soft Stop":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE47, "R", 15, 0, ref e);
                    for (f = 0; f <= 15; f++)
                        md_Declarations.Blank_SStp[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    break;

                // Keeps the 11-bit mantissa of command 101, like the other timing cases.
                case "TOFF_FALL":
                    c = md_Aardvark_RALDAREN.I2C(id, 101, "R", 10, 0, ref e);
                    md_Declarations.TOFFFALL[id] = (int)e;
                    break;
                case "SSt_VoltOther":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE51, "R", 6, 6, ref e);
                    md_Declarations.SSt_VoltOther[id] = (int)e;
                    break;
                case "SSt_Current":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE51, "R", 7, 7, ref e);
                    md_Declarations.SSt_Current[id] = (int)e;
                    break;
                case "SSt_SR":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4C, "R", 0, 0, ref e);
                    md_Declarations.SSt_SR[id] = (int)e;
                    break;
                case "SSr_SRPhaseSpeed":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE51, "R", 5, 3, ref e);
                    md_Declarations.SSr_SRPhaseSpeed[id] = (int)e;
                    break;
                case "GPIO 1 Func":
                    // GPIO 1 and GPIO 2 take the low and high nibbles of 0xFE41, and GPIO 3 and
                    // GPIO 4 those of 0xFE42. Each is stored in GPIO_Func rows 0 to 3.
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE41, "R", 3, 0, ref e);
                    for (f = 0; f <= 3; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.GPIO_Func[0, id] = 0;
                    // The bit-reversed sum is overwritten by the raw field on the next line, so
                    // only the raw value is stored.
                    for (f = 0; f <= 3; f++)
                        md_Declarations.GPIO_Func[0, id] = (int)Math.Round(md_Declarations.GPIO_Func[0, id] + p[3 - f] * Math.Pow(2, f));
                    // A nibble of 0b0001 is therefore stored as 1, not as the 8 that the reversed
                    // sum above produces.
                    md_Declarations.GPIO_Func[0, id] = e;
                    break;
                case "GPIO 2 Func":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE41, "R", 7, 4, ref e);
                    for (f = 0; f <= 3; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.GPIO_Func[1, id] = 0;
                    for (f = 0; f <= 3; f++)
                        md_Declarations.GPIO_Func[1, id] = (int)Math.Round(md_Declarations.GPIO_Func[1, id] + p[3 - f] * Math.Pow(2, f));
                    md_Declarations.GPIO_Func[1, id] = e;
                    break;
                case "GPIO 3 Func":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE42, "R", 3, 0, ref e);
                    for (f = 0; f <= 3; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.GPIO_Func[2, id] = 0;
                    for (f = 0; f <= 3; f++)
                        md_Declarations.GPIO_Func[2, id] = (int)Math.Round(md_Declarations.GPIO_Func[2, id] + p[3 - f] * Math.Pow(2, f));
                    md_Declarations.GPIO_Func[2, id] = e;
                    break;
                case "GPIO 4 Func":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE42, "R", 7, 4, ref e);
                    for (f = 0; f <= 3; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.GPIO_Func[3, id] = 0;
                    for (f = 0; f <= 3; f++)
                        md_Declarations.GPIO_Func[3, id] = (int)Math.Round(md_Declarations.GPIO_Func[3, id] + p[3 - f] * Math.Pow(2, f));
                    md_Declarations.GPIO_Func[3, id] = e;
                    break;
                // The byte of 0xFE40 is split into four pairs. The Disable F case reads the same
                // register bit by bit.
                case "GPIO_IO_Pol":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE40, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    // Example for 0x06: pair 0 gives IO 1 and Pol 1, and pair 1 gives IO 0 and Pol
                    // 0.
                    for (f = 0; f <= 3; f++)
                    {
                        // In each pair, bit 2f is stored inverted as the IO direction and bit 2f+1
                        // as polarity.
                        md_Declarations.GPIO_IO[f, id] = Convert.ToInt32(Interaction.IIf(p[f * 2] == 1, 0, 1));
                        md_Declarations.GPIO_Pol[f, id] = (int)p[f * 2 + 1];
                    }
                    break;
                // Keeps bits 7..6 of 0xFE64. Snubber Delay takes bits 5..0 of the same register,
                // and Snubber On reads the whole byte of 0xFE63.
                case "snub":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE64, "R", 7, 6, ref e);
                    md_Declarations.snub[id] = (int)e;
                    break;
                case "Snubber On":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE63, "R", 7, 0, ref e);
                    md_Declarations.snub_on_time[id] = (int)e;
                    break;
                case "Snubber Delay":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE64, "R", 5, 0, ref e);
                    md_Declarations.snub_delay[id] = (int)e;
                    break;
                // Entry k is bit k of the 16-bit register. PGOOD1 uses 0xFE44 and PGOOD2 uses
                // 0xFE45.
                case "PGOOD1 IP":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE44, "R", 15, 0, ref e);
                    for (f = 0; f <= 15; f++)
                        md_Declarations.PGOOD1_IP[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    break;
                case "PGOOD2 IP":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE45, "R", 15, 0, ref e);
                    for (f = 0; f <= 15; f++)
                        md_Declarations.PGOOD2_IP[f, id] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    break;
                // The PGOOD debounce fields sit in 0xFE43: PGOOD1 ON at bits 1..0, PGOOD1 OFF at
                // 3..2, PGOOD2 ON at 5..4 and PGOOD2 OFF at 7..6.
                case "PGOOD1 ON Deb":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE43, "R", 1, 0, ref e);
                    md_Declarations.PGOOD1_ON_Deb[id] = (int)e;
                    break;
                case "PGOOD2 ON Deb":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE43, "R", 5, 4, ref e);
                    md_Declarations.PGOOD2_ON_Deb[id] = Convert.ToInt32(e);
                    break;
                case "PGOOD1 OFF Deb":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE43, "R", 3, 2, ref e);
                    md_Declarations.PGOOD1_OFF_Deb[id] = Convert.ToInt32(e);
                    break;
                case "PGOOD2 OFF Deb":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE43, "R", 7, 6, ref e);
                    md_Declarations.PGOOD2_OFF_Deb[id] = (int)e;
                    break;
                // Same load, call and copy-back as VOUT_DROOP, from command 0x55.
                // VIN_UV_FAULT_LIMIT uses 0x59.
                case "VIN_OV_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x55, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.VIN_OV_FAULT_LIMIT[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.VIN_OV_FAULT_LIMIT[1, id]));
                    md_Declarations.VIN_OV_FAULT_LIMIT[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.VIN_OV_FAULT_LIMIT[0, id] = s;
                    md_Declarations.VIN_OV_FAULT_LIMIT[1, id] = t;
                    break;
                case "VIN_UV_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x59, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.VIN_UV_FAULT_LIMIT[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.VIN_UV_FAULT_LIMIT[1, id]));
                    md_Declarations.VIN_UV_FAULT_LIMIT[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.VIN_UV_FAULT_LIMIT[0, id] = s;
                    md_Declarations.VIN_UV_FAULT_LIMIT[1, id] = t;
                    break;
                // Row 2 is rebuilt on the host as row 1 times 2^row 0, from the values Men_Exp_Val
                // wrote back. Its return value is not used. Row 0 = -1 and row 1 = 17 give 8.5.
                case "VIN_ON":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x35, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.VIN_ON[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.VIN_ON[1, id]));
                    Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.VIN_ON[0, id] = s;
                    md_Declarations.VIN_ON[1, id] = t;
                    md_Declarations.VIN_ON[2, id] = (float)(md_Declarations.VIN_ON[1, id] * Math.Pow(2, md_Declarations.VIN_ON[0, id]));
                    break;
                case "VIN_OFF":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x36, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.VIN_OFF[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.VIN_OFF[1, id]));
                    Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.VIN_OFF[0, id] = s;
                    md_Declarations.VIN_OFF[1, id] = t;
                    md_Declarations.VIN_OFF[2, id] = (float)(md_Declarations.VIN_OFF[1, id] * Math.Pow(2, md_Declarations.VIN_OFF[0, id]));
                    break;
                // Same load, call and copy-back as VOUT_DROOP, from command 0x68.
                case "POUT_OP_FAULT_LIMIT":
                    c = md_Aardvark_RALDAREN.I2C(id, 0x68, "R", 15, 0, ref e);
                    s = Convert.ToInt32(Math.Round(md_Declarations.POUT_OP_FAULT_LIMIT[0, id]));
                    t = Convert.ToInt32(Math.Round(md_Declarations.POUT_OP_FAULT_LIMIT[1, id]));
                    md_Declarations.POUT_OP_FAULT_LIMIT[2, id] = Men_Exp_Val(e, ref s, ref t);
                    md_Declarations.POUT_OP_FAULT_LIMIT[0, id] = s;
                    md_Declarations.POUT_OP_FAULT_LIMIT[1, id] = t;
                    break;

                // Only the status of this read reaches the caller. The byte left in e is not
                // stored.
                case "Unlock":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE89, "R", 7, 0, ref e);
                    break;
                // Reads go through SMBALERT_Read rather than I2C, in the order 120, 121, 122, 123,
                // 125, 126, 124, 128. SMB_Val entries follow that order, so SMB_Val[5] holds the
                // 126 response and SMB_Val[6] holds the 124 response.
                case "SMBALERT":
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 120, ref e);
                    // SMB_Val packs each response byte above the command code, as byte*256+cmd.
                    // For example, 0x40 read from 121 gives 16505.
                    md_Declarations.SMB1_IP[0, id] = (int)Math.Round((e & 128) / Convert.ToDouble(128));
                    md_Declarations.SMB_Val[0, id] = e * 256 + 120;
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 121, ref e);
                    // The cast binds before &, so the stored value is bit 0 of the command 121
                    // response.
                    md_Declarations.SMB2_IP[16, id] = (int)e&1;
                    md_Declarations.SMB_Val[1, id] = e * 256 + 121;
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 122, ref e);
                    // SMB1_IP slots 15 down to 9 take bits 7 down to 1 of the 122 response. Bit 0
                    // is not kept.
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.SMB1_IP[15, id] = p[7];
                    md_Declarations.SMB1_IP[14, id] = p[6];
                    md_Declarations.SMB1_IP[13, id] = p[5];
                    md_Declarations.SMB1_IP[12, id] = p[4];
                    md_Declarations.SMB1_IP[11, id] = p[3];
                    md_Declarations.SMB1_IP[10, id] = p[2];
                    md_Declarations.SMB1_IP[9, id] = p[1];
                    md_Declarations.SMB_Val[2, id] = e * 256 + 122;
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 123, ref e);
                    // Slots 8 down to 4 take bits 7 down to 3 of the 123 response, and slot 3
                    // takes bit 1. Bits 2 and 0 are not kept.
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.SMB1_IP[8, id] = p[7];
                    md_Declarations.SMB1_IP[7, id] = p[6];
                    md_Declarations.SMB1_IP[6, id] = p[5];
                    md_Declarations.SMB1_IP[5, id] = p[4];
                    md_Declarations.SMB1_IP[4, id] = p[3];
                    md_Declarations.SMB1_IP[3, id] = p[1];
                    md_Declarations.SMB_Val[3, id] = e * 256 + 123;
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 125, ref e);
                    // Only bits 7 and 6 of the 125 response are kept, in slots 2 and 1.
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.SMB1_IP[2, id] = p[7]; md_Declarations.SMB1_IP[1, id] = p[6];
                    md_Declarations.SMB_Val[4, id] = e * 256 + 125;
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 126, ref e);
                    // Bits 7, 6, 5 and 1 of the 126 response go to SMB2_IP slots 15, 14, 13 and
                    // 12.
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.SMB2_IP[15, id] = p[7];
                    md_Declarations.SMB2_IP[14, id] = p[6];
                    md_Declarations.SMB2_IP[13, id] = p[5];
                    md_Declarations.SMB2_IP[12, id] = p[1];
                    md_Declarations.SMB_Val[5, id] = e * 256 + 126;
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 124, ref e);
                    // Bits 7, 4, 3 and 2 of the 124 response go to SMB2_IP slots 11, 10, 9 and 8.
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.SMB2_IP[11, id] = p[7];
                    md_Declarations.SMB2_IP[10, id] = p[4];
                    md_Declarations.SMB2_IP[9, id] = p[3];
                    md_Declarations.SMB2_IP[8, id] = p[2];
                    md_Declarations.SMB_Val[6, id] = e * 256 + 124;
                    c = md_Aardvark_RALDAREN.SMBALERT_Read(id, 128, ref e);
                    // All eight bits of the 128 response map straight across: bit k goes to
                    // SMB2_IP[k].
                    for (f = 0; f <= 7; f++)
                        p[f] = (int)Math.Round((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                    md_Declarations.SMB2_IP[7, id] = p[7];
                    md_Declarations.SMB2_IP[6, id] = p[6];
                    md_Declarations.SMB2_IP[5, id] = p[5];
                    md_Declarations.SMB2_IP[4, id] = p[4];
                    md_Declarations.SMB2_IP[3, id] = p[3];
                    md_Declarations.SMB2_IP[2, id] = p[2];
                    md_Declarations.SMB2_IP[1, id] = p[1];
                    md_Declarations.SMB2_IP[0, id] = p[0];
                    md_Declarations.SMB_Val[7, id] = e * 256 + 128;
                   break;

                // Keeps bit 15 of 65172 as 0 or 1.
                case "Check EEPROM":
                    c = md_Aardvark_RALDAREN.I2C(id, 65172, "R", 15, 15, ref e);
                    md_Declarations.EEPROM_Lock[id] = (int)e;
                    break;
                // Keeps all 16 bits of command 0xF0. Testmodestatus reads the low byte of the same
                // command, 240.
                case "Check Testmode":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xF0, "R", 15, 0, ref e);
                    md_Declarations.Testmode_Lock[id] = (int)e;
                    break;

                // 0xFE2B supplies Share Sense (bit 3), Share Type (bit 4) and Share Gain (bits
                // 2..0). 0xFE2A supplies Share MSD (bits 3..0) and Share PS (bits 7..4).
                case "Share Sense":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2B, "R", 3, 3, ref e);
                    md_Declarations.Share_Sense[id] = (int)e;
                    break;
                case "Share Type":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2B, "R", 4, 4, ref e);
                    md_Declarations.Share_Type[id] = (int)e;
                    break;
                case "Share Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2B, "R", 2, 0, ref e);
                    md_Declarations.Share_Gain[id] = (int)e;
                    break;
                case "Share MSD":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2A, "R", 3, 0, ref e);
                    md_Declarations.Share_MSD[id] = (int)e;
                    break;
                case "Share PS":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2A, "R", 7, 4, ref e);
                    md_Declarations.Share_PS[id] = (int)e;
                    break;
                case "FF Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE29, "R", 2, 2, ref e);
                    md_Declarations.FF_Enable[id] = (int)e;
                    break;
                // Mod_Val expresses the byte as a percentage: 255 gives 100 and 128 gives about
                // 50.2.
                case "Mod":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE60, "R", 7, 0, ref e);
                    md_Declarations.Mod_Val[id] = (float)(100 * e / 255.0);
                    md_Declarations.DR_Avg_Val[id] = 0;
                    // Shifts a 31-entry history down by one and appends the newest duty reading as
                    // e/255. The sum covers 31 entries and is divided by 31.
                    for (f = 0; f <= 29; f++)
                    {
                        // Copying upward reads each slot before it is overwritten, so slot 0's old
                        // value is the only one that drops out.
                        md_Declarations.DR_Val[f, id] = md_Declarations.DR_Val[f + 1, id];
                        md_Declarations.DR_Avg_Val[id] = md_Declarations.DR_Avg_Val[id] + md_Declarations.DR_Val[f, id];
                    }
                    md_Declarations.DR_Val[30, id] = (float)(e / 255.0);
                    md_Declarations.DR_Avg_Val[id] = md_Declarations.DR_Avg_Val[id] + md_Declarations.DR_Val[30, id];
                    // If all 31 entries are 0.5, the average is 0.5.
                    md_Declarations.DR_Avg_Val[id] = md_Declarations.DR_Avg_Val[id] / 31;
                    // The base term T4DC[0] is doubled in full-bridge mode.
                    h = Convert.ToSingle(Interaction.IIf(md_Declarations.Full_Bridge[id] == false, 1, 2));
                    // At an average of 0.5 both correction terms vanish and the result is T4DC[0]
                    // times h. At 0.6 it adds 0.1 times the sum of T4DC[1] and T4DC[2].
                    md_Declarations.DR_Avg_Val[id] = (float)(md_Declarations.T4DC[0, id] * h + (md_Declarations.DR_Avg_Val[id] - 0.5) / 1 * md_Declarations.T4DC[1, id] + (md_Declarations.DR_Avg_Val[id] - 0.5) / 1 * md_Declarations.T4DC[2, id]);
                    break;
                // Keeps the whole byte of 0xFE61.
                case "SB":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE61, "R", 7, 0, ref e);
                    md_Declarations.SB_Val[id] = e;
                    break;
                // IPP and OPP make no bus transfer. They multiply values already held for this id
                // and set c to true directly, so they report success whatever those inputs hold.
                case "IPP":
                    md_Declarations.IPP_Val[id] = md_Declarations.IPI_Val[id] * md_Declarations.IPV_Val[id];
                    c = true;
                    break;
                case "OPP":
                    md_Declarations.OPP_Val[id] = md_Declarations.OPV_Val[id] * md_Declarations.OPI_Val[id];
                    c = true;
                    break;
                // Keeps the whole byte of 65117. CC Mode Thresholds reads bits 2..0 and bit 3 of
                // the same register.
                case "Temperature":
                    c = md_Aardvark_RALDAREN.I2C(id, 65117, "R", 7, 0, ref e);
                    md_Declarations.Temp_Val[id] = e;
                    break;
                case "CC Mode Thresholds":
                    c = md_Aardvark_RALDAREN.I2C(id, 65117, "R", 2, 0, ref e);
                    md_Declarations.CC_Mode_Thresholds[id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 65117, "R", 3, 3, ref e);
                    // Examples: code 2 gives 4 with bit 3 clear and 8 with it set. Code 7 gives 1
                    // or 13.
                    h = e;
                    // Bit 3 picks the direction. A 0 gives |code-6| and a 1 gives code+6.
                    if (h == 0)
                        md_Declarations.CC_Mode_Thresholds[id] = Math.Abs(md_Declarations.CC_Mode_Thresholds[id] - 6);
                    else
                        md_Declarations.CC_Mode_Thresholds[id] = md_Declarations.CC_Mode_Thresholds[id] + 6;
                    break;

                case "VS2 Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB9, "R", 7, 0, ref e);
                    // Trim bytes above 127 map to 127-e. For example, raw 130 gives -3. This is
                    // not two's complement, which would give -126.
                    if (e > 127)
                        md_Declarations.VS2Trim[id] = 127 - e;
                    else
                        md_Declarations.VS2Trim[id] = e;
                    break;
                // VS1 and VS3 use the same 127 - e rule as VS2: raw 255 gives -128 and raw 128
                // gives -1.
                case "VS1 Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB8, "R", 7, 0, ref e);
                    if (e > 127)
                        md_Declarations.VS1Trim[id] = 127 - e;
                    else
                        md_Declarations.VS1Trim[id] = e;
                    break;
                case "VS3 Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEBA, "R", 7, 0, ref e);
                    if (e > 127)
                        md_Declarations.VS3Trim[id] = 127 - e;
                    else
                        md_Declarations.VS3Trim[id] = e;
                    break;
                // Keeps the whole byte of 0xFEB1.
                case "OVS":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB1, "R", 7, 0, ref e);
                    md_Declarations.OVS[id] = e;
                    break;
                // Each limit is the five-bit field 7..3 and each debounce the two-bit field 1..0
                // of 0xFEB3 for VS3 and of 0xFEB2 for VS1. VS3 Regul reads bit 2 of 0xFEB3.
                case "VS3 OVP Limit":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB3, "R", 7, 3, ref e);
                    md_Declarations.VS3OVPLimit[id] = e;
                    break;
                case "VS3 OVP Debounce":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB3, "R", 1, 0, ref e);
                    md_Declarations.VS3OVPDebounce[id] = e;
                    break;
                case "VS1 OVP Limit":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB2, "R", 7, 3, ref e);
                    md_Declarations.VS1OVPLimit[id] = e;
                    break;
                case "VS1 OVP Debounce":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB2, "R", 1, 0, ref e);
                    md_Declarations.VS1OVPDebounce[id] = e;
                    break;
                // Takes bits 5..0 of 0xFE2E. VS1 FOVP Debounce reads bits 7..6 of the same
                // register.
                case "VS1 FOVP Limit":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2E, "R", 5, 0, ref e);
                    md_Declarations.VS1FOVPLimit[id] = e;
                    break;
                case "VS1 FOVP Debounce":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE2E, "R", 7, 6, ref e);
                    md_Declarations.VS1FOVPDebounce[id] = e;
                    break;
                // Bits 6..0 can reach 127. A raw 100 is stored as 81, and values up to 81 pass
                // through unchanged.
                case "VS1 UVP Limit":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB4, "R", 6, 0, ref e);
                    // The limit is clamped to 81.
                    e = Convert.ToInt32(Interaction.IIf(e > 81, 81, e));
                    md_Declarations.VS1UVPLimit[id] = e;
                    break;

                // These flag cases keep a three-bit field in row 1 and one bit in row 2, and do
                // not write row 0. Each pair sits at bits 2..0 and 3, or 6..4 and 7, of a register
                // in 0xFE88 to 0xFE8D.
                case "VS3OVP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE89, "R", 2, 0, ref e);
                    md_Declarations.VS3OVP_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE89, "R", 3, 3, ref e);
                    md_Declarations.VS3OVP_F[2, id] = (int)e;
                    break;
                case "Reverse Voltage Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8C, "R", 6, 4, ref e);
                    md_Declarations.Reverse_Voltage_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8C, "R", 7, 7, ref e);
                    md_Declarations.Reverse_Voltage_F[2, id] = (int)e;
                    break;
                case "VS1OVP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8A, "R", 6, 4, ref e);
                    md_Declarations.VS1OVP_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8A, "R", 7, 7, ref e);
                    md_Declarations.VS1OVP_F[2, id] = (int)e;
                    break;
                case "VS1UVP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8B, "R", 2, 0, ref e);
                    md_Declarations.VS1UVP_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8B, "R", 3, 3, ref e);
                    md_Declarations.VS1UVP_F[2, id] = (int)e;
                    break;

                // Keeps bit 1 of 0xFEDC as a bool.
                case "Reg Aux":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEDC, "R", 1, 1, ref e);
                    md_Declarations.RegAux[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;
                // Reads the whole byte of 0xFE67 with the same 127 - e rule as the VS trims, so
                // raw 200 gives -73.
                case "CS1 Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE67, "R", 7, 0, ref e);
                    if (e > 127)
                        md_Declarations.CS1Trim[id] = 127 - e;
                    else
                        md_Declarations.CS1Trim[id] = e;
                    break;
                case "ACSNS Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE66, "R", 7, 0, ref e);
                    if (e > 127)
                        md_Declarations.ACSNSTrim[id] = 127 - e;
                    else
                        md_Declarations.ACSNSTrim[id] = e;
                    break;
                // Keeps bits 4..0 of 0xFEA2.
                case "CS1 OCP Limit":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEA2, "R", 4, 0, ref e);
                    md_Declarations.CS1_A_OCP[id] = e;
                    break;
                // Keeps bit 2 of 0xFEAD. Gate Pol reads bit 1 of the same register.
                case "Flagin Pol":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEAD, "R", 2, 2, ref e);
                    md_Declarations.Flagin_Pol[id] = (int)e;
                    break;
                // Keeps bits 1..0 of 0xFE28. FF SS reads bit 3, and VS Enable reads the whole byte
                // as cg.
                case "FF Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE28, "R", 1, 0, ref e);
                    md_Declarations.FF_Gain[id] = (int)e;
                    break;
                // Keeps the 11-bit mantissa of command 102. TOFF_DELAY does the same with command
                // 100.
                case "TOFF_MAX_FAULT":
                    c = md_Aardvark_RALDAREN.I2C(id, 102, "R", 10, 0, ref e);
                    md_Declarations.TOFFMAX_FAULT[id] = (int)e;
                    break;
                case "TOFF_DELAY":
                    c = md_Aardvark_RALDAREN.I2C(id, 100, "R", 10, 0, ref e);
                    md_Declarations.TOFFNDELAY[id] = (int)e;
                    break;

                case "CS1AOCP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE88, "R", 2, 0, ref e);
                    md_Declarations.CS1AOCP_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE88, "R", 3, 3, ref e);
                    md_Declarations.CS1AOCP_F[2, id] = (int)e;
                    break;
                case "CS1FOCP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE88, "R", 6, 4, ref e);
                    md_Declarations.CS1FOCP_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE88, "R", 7, 7, ref e);
                    md_Declarations.CS1FOCP_F[2, id] = (int)e;
                    break;

                // 0xFE4D supplies Load Line Enable (bit 7), Load Line SR (bits 6..4), VOV_Sampling
                // (bits 3..2) and Load Line Val (bits 2..0).
                case "Load Line Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4D, "R", 7, 7, ref e);
                    md_Declarations.Load_Line_E[id] = (int)e;
                    break;
                case "Load Line Val":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4D, "R", 2, 0, ref e);
                    md_Declarations.Load_Line_Val[id] = (int)e;
                    break;
                case "Load Line SR":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4D, "R", 6, 4, ref e);
                    md_Declarations.Load_Line_SR[id] = (int)e;
                    break;


                case "CS2 Nom":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEA7, "R", 5, 5, ref e);
                    switch (e)
                    {
                        // Any value of e other than 0 or 1 leaves g at its previous value.
                        case 0:
                            g = 60;
                            break;
                        case 1:
                            g = 120;
                            break;
                    }
                    // Row 0 gets 60 for bit 0 and 120 for bit 1. Row 1 keeps the bit.
                    md_Declarations.CS2_Nom[0, id] = (int)g;
                    md_Declarations.CS2_Nom[1, id] = (int)e;
                    break;
                // Seven-bit field: above 63 it becomes 63 - e, so raw 70 gives -7.
                case "CS2 O Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE69, "R", 6, 0, ref e);
                    if (e > 63)
                        md_Declarations.CS2_O_Trim[id] = 63 - e;
                    else
                        md_Declarations.CS2_O_Trim[id] = e;
                    break;
                // Six-bit field: above 31 it becomes 31 - e, so raw 40 gives -9.
                case "CS2 G Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE68, "R", 5, 0, ref e);
                    if (e > 31)
                        md_Declarations.CS2_G_Trim[id] = 31 - e;
                    else
                        md_Declarations.CS2_G_Trim[id] = e;
                    break;
                // Keeps the whole byte raw, with no sign mapping.
                case "CS2 DO Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE6A, "R", 7, 0, ref e);
                    md_Declarations.CS2_DO_Trim[id] = e;
                    break;
                case "CS2 OCP Limit":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEA6, "R", 7, 0, ref e);
                    md_Declarations.CS2_A_OCP[id] = e;
                    break;
                // Keeps bits 4..2 of 0xFE8E. PSRE reads bits 1..0 of the same register.
                case "CS2 A Debounce":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8E, "R", 4, 2, ref e);
                    md_Declarations.CS2_A_Debounce[id] = (int)e;
                    break;
                case "CS2AOCP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE89, "R", 6, 4, ref e);
                    md_Declarations.CS2AOCP_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE89, "R", 7, 7, ref e);
                    md_Declarations.CS2AOCP_F[2, id] = (int)e;
                    break;

                // Between them, five cases cover all of 0xFEB0: Fast ORFET Enable bit 0, Fast
                // ORFET Deb bit 1, ORFET F Thresh bits 4..2, ORFET E Thresh bits 6..5 and ORFET
                // Enable Deb bit 7.
                case "Fast ORFET Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB0, "R", 0, 0, ref e);
                    md_Declarations.ORFET_F_E[id] = (int)e;
                    break;
                case "HFADC":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4A, "R", 5, 3, ref e);
                    md_Declarations.HFADC[id] = (int)e;
                    break;
                case "Gate ORFET Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE42, "R", 0, 0, ref e);
                    md_Declarations.ORFET_G_E[id] = (int)e;
                    break;
                case "Fast ORFET Deb":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB0, "R", 1, 1, ref e);
                    md_Declarations.ORFET_F_Deb[id] = (int)e;
                    break;
                case "ORFET Enable Deb":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB0, "R", 7, 7, ref e);
                    md_Declarations.ORFET_E_Deb[id] = (int)e;
                    break;
                case "ORFET F Thresh":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB0, "R", 4, 2, ref e);
                    md_Declarations.ORFET_F_Thresh[id] = (int)e;
                    break;
                case "ORFET E Thresh":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB0, "R", 6, 5, ref e);
                    md_Declarations.ORFET_E_Thresh[id] = (int)e;
                    break;
                case "Gate Pol":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEAD, "R", 1, 1, ref e);
                    md_Declarations.Gate_Pol[id] = (int)e;
                    break;
                case "Share Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8D, "R", 6, 4, ref e);
                    md_Declarations.Share_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8D, "R", 7, 7, ref e);
                    md_Declarations.Share_F[2, id] = (int)e;
                    break;
                case "Flagin Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8A, "R", 2, 0, ref e);
                    md_Declarations.Flagin_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8A, "R", 3, 3, ref e);
                    md_Declarations.Flagin_F[2, id] = (int)e;
                    break;
                case "OTP Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8B, "R", 6, 4, ref e);
                    md_Declarations.OTP_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8B, "R", 7, 7, ref e);
                    md_Declarations.OTP_F[2, id] = (int)e;
                    break;
                case "Voltage Sense Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8C, "R", 2, 0, ref e);
                    md_Declarations.Voltage_Sense_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8C, "R", 3, 3, ref e);
                    md_Declarations.Voltage_Sense_F[2, id] = (int)e;
                    break;
                case "ACSNS Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8D, "R", 2, 0, ref e);
                    md_Declarations.ACSNS_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8D, "R", 3, 3, ref e);
                    md_Declarations.ACSNS_F[2, id] = (int)e;
                    break;
                // Three single bits of 0xFE4D (5, 6 and 7) go to rows 0, 1 and 2.
                case "VDDVCORE Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4D, "R", 5, 5, ref e);
                    md_Declarations.VDDVCORE_F[0, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4D, "R", 6, 6, ref e);
                    md_Declarations.VDDVCORE_F[1, id] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE4D, "R", 7, 7, ref e);
                    md_Declarations.VDDVCORE_F[2, id] = e;
                    break;
                case "PSRE":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE8E, "R", 1, 0, ref e);
                    md_Declarations.PSRE[id] = e;
                    break;


                // Bit k of 0xFE40 goes to Disable_F[k]. GPIO_IO_Pol splits the same byte into
                // pairs.
                case "Disable F":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE40, "R", 7, 0, ref e);
                    for (f = 0; f <= 7; f++)
                    {
                        h = (float)((e & (long)Math.Round(Math.Pow(2, f))) / Math.Pow(2, f));
                        md_Declarations.Disable_F[f, id] = Convert.ToBoolean(Interaction.IIf(h == 1, true, false));
                    }
                    break;
                // Keeps bit 7 of 0xFEB4. VS1 UVP Limit reads bits 6..0 of the same register.
                case "Flag SD":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB4, "R", 7, 7, ref e);
                    md_Declarations.Flag_SD[id] = Convert.ToBoolean(Interaction.IIf(e == 1, true, false));
                    break;
                // 65197 supplies PSON Pol (bit 0), PGood Neglect (bit 3) and PGood Deb (bits
                // 7..6).
                case "PSON Pol":
                    c = md_Aardvark_RALDAREN.I2C(id, 65197, "R", 0, 0, ref e);
                    md_Declarations.PSON_Pol[id] = (int)e;
                    break;

                // 65196 supplies Force SSF (bit 0), Dis LLM SS (bit 1), Soft Stop Ramp Rate (bit
                // 2), PSON Delay (bits 4..3), PSON SWS (bit 5) and PSON Type (bits 7..6).
                case "PSON SWS":
                    c = md_Aardvark_RALDAREN.I2C(id, 65196, "R", 5, 5, ref e);
                    md_Declarations.PSON_SWS[id] = (int)e;
                    break;
                case "PSON Type":
                    c = md_Aardvark_RALDAREN.I2C(id, 65196, "R", 7, 6, ref e);
                    md_Declarations.PSON_Type[id] = (int)e;
                    break;
                case "PSON Delay":
                    c = md_Aardvark_RALDAREN.I2C(id, 65196, "R", 4, 3, ref e);
                    md_Declarations.PSON_Delay[id] = (int)e;
                    break;

                // Whole byte with the 63 - e rule above 63, so raw 100 gives -37.
                case "RTD Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 65195, "R", 7, 0, ref e);
                    if (e > 63)
                        md_Declarations.RTD_Trim[id] = 63 - e;
                    else
                        md_Declarations.RTD_Trim[id] = e;
                    break;
                // Builds high bits 1..0 times 256 plus the low byte. High 1 with low 4 gives 260,
                // which is shown as -5. High 0 with low 200 stays 200.
                case "RTDO Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 65180, "R", 1, 0, ref e);
                    md_Declarations.RTDO_Trim[id] = e * 256;
                    c = md_Aardvark_RALDAREN.I2C(id, 65184, "R", 7, 0, ref e);
                    md_Declarations.RTDO_Trim[id] = md_Declarations.RTDO_Trim[id] + e;
                    // A 10-bit value from two registers, (hi*256)+lo. Values above 255 are shown
                    // as 255-value.
                    if (md_Declarations.RTDO_Trim[id] > 255)
                        md_Declarations.RTDO_Trim[id] = 255 - md_Declarations.RTDO_Trim[id];
                    else
                        md_Declarations.RTDO_Trim[id] = md_Declarations.RTDO_Trim[id];
                    break;
                // Six-bit field with the 15 - e rule above 15, so raw 20 gives -5.
                case "RTDI Trim":
                    c = md_Aardvark_RALDAREN.I2C(id, 65169, "R", 5, 0, ref e);
                    if (e > 15)
                        md_Declarations.RTDI_Trim[id] = 15 - e;
                    else
                        md_Declarations.RTDI_Trim[id] = e;
                    break;
                // Stores bits 7..6 of the same register into the same RTDI_Trim cell, replacing
                // any trim value that RTDI Trim stored there.
                case "RTDI":
                    c = md_Aardvark_RALDAREN.I2C(id, 65169, "R", 7, 6, ref e);
                    md_Declarations.RTDI_Trim[id] = e;
                    break;
                // Reads the whole byte of 65199. Raw 255 is stored as 250.
                case "OTP Thresh":
                    c = md_Aardvark_RALDAREN.I2C(id, 65199, "R", 7, 0, ref e);
                    // The threshold is capped at 250.
                    if (e > 250)
                        e = 250;
                    md_Declarations.OTP_Thresh[id] = e;
                    break;
                // 0xFEDF supplies Soft Start Ramp Rate (bits 7..5), SS PC (bit 4, stored in LLPFG)
                // and Soft Start Gain (bits 1..0).
                case "Soft Start Ramp Rate":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEDF, "R", 7, 5, ref e);
                    md_Declarations.SSRR[id] = e;
                    break;
                case "SS PC":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEDF, "R", 4, 4, ref e);
                    md_Declarations.LLPFG[id] = e;
                    break;
                case "Dis LLM SS":
                    c = md_Aardvark_RALDAREN.I2C(id, 65196, "R", 1, 1, ref e);
                    md_Declarations.CCMSS[id] = e;
                    break;
                case "Soft Trans":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE43, "R", 2, 2, ref e);
                    md_Declarations.AUTOLPF[id] = e;
                    break;
                case "Trans Speed":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE43, "R", 1, 0, ref e);
                    md_Declarations.TS[id] = e;
                    break;

                case "Force SSF":
                    c = md_Aardvark_RALDAREN.I2C(id, 65196, "R", 0, 0, ref e);
                    md_Declarations.FSSF[id] = e;
                    break;
                case "Soft Stop Ramp Rate":
                    c = md_Aardvark_RALDAREN.I2C(id, 65196, "R", 2, 2, ref e);
                    md_Declarations.SSTRR[id] = e;
                    break;
                case "Soft Start Gain":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEDF, "R", 1, 0, ref e);
                    md_Declarations.SSFS[id] = e;
                    break;
                // SR Soft Start Enable and SR Soft Start Always are bit 0 and bit 1 of 0xFE15.
                case "SR Soft Start Enable":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE15, "R", 0, 0, ref e);
                    md_Declarations.SRSSE[id] = e;
                    break;
                case "SR Soft Start Always":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE15, "R", 1, 1, ref e);
                    md_Declarations.SRSSA[id] = e;
                    break;
                // Keeps bit 4 of 0xFE24.
                case "VS Blank":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE24, "R", 4, 4, ref e);
                    md_Declarations.VSB[id] = e;
                    break;
                case "PGood Deb":
                    c = md_Aardvark_RALDAREN.I2C(id, 65197, "R", 7, 6, ref e);
                    md_Declarations.PGD[id] = e;
                    break;
                case "PGood Neglect":
                    c = md_Aardvark_RALDAREN.I2C(id, 65197, "R", 3, 3, ref e);
                    md_Declarations.PGN[id] = e;
                    break;
                // Nothing is stored here. Reg_2_FFXY receives bits 3..0 of 65123 and id and
                // handles the result itself.
                case "First Flag":
                    c = md_Aardvark_RALDAREN.I2C(id, 65123, "R", 3, 0, ref e);
                    Reg_2_FFXY((int)e, id);
                    break;
                case "VS3 Regul":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFEB3, "R", 2, 2, ref e);
                    md_Declarations.VS3_Regul[id] = e;
                    break;
                // Row 2 is bit 7, row 0 is bit 6, and row 1 is bits 5..0 with 0 shown as 1, so row
                // 1 always lies between 1 and 63.
                case "Burst Mode":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFECA, "R", 7, 7, ref e);
                    md_Declarations.Burst_Mode[2, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFECA, "R", 6, 6, ref e);
                    md_Declarations.Burst_Mode[0, id] = (int)e;
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFECA, "R", 5, 0, ref e);
                    // A field value of 0 is shown as 1.
                    md_Declarations.Burst_Mode[1, id] = Convert.ToInt32(Interaction.IIf(e == 0, 1, e));
                    break;
                // True only when all six bits 5..0 of 65216 are set.
                case "Res_Mode":
                    c = md_Aardvark_RALDAREN.I2C(id, 65216, "R", 5, 0, ref e);
                    md_Declarations.Res_Mode[id] = Convert.ToBoolean(Interaction.IIf(e == 63, true, false));
                    break;

                // Writes the same VSR cell as VOUT_SR, from bits 2..0 of 65247.
                case "VS Slew Rate":
                    c = md_Aardvark_RALDAREN.I2C(id, 65247, "R", 2, 0, ref e);
                    md_Declarations.VSR[id] = (int)e;
                    break;
                // Keeps bits 6..0 of 65237. ADC_Trim_fpga reads the whole byte of the same
                // register.
                case "HFADCTRIM":
                    c = md_Aardvark_RALDAREN.I2C(id, 65237, "R", 6, 0, ref e);
                    md_Declarations.HFADCTrim[id] = e;
                    break;
                // Keeps the whole byte of 65122. The Filter case stores bit 7 of this register as
                // E_Type.
                case "HFADCVal":
                    c = md_Aardvark_RALDAREN.I2C(id, 65122, "R", 7, 0, ref e);
                    md_Declarations.HFADCVal[id] = e;
                    break;
                // Keeps the low byte of command 240, the same command Check Testmode reads in
                // full.
                case "Testmodestatus":
                    c = md_Aardvark_RALDAREN.I2C(id, 240, "R", 7, 0, ref e);
                    md_Declarations.Testmodestatus[id] = e;
                    break;
                // Keeps bit 3 of 0xFE28.
                case "FF SS":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE28, "R", 3, 3, ref e);
                    md_Declarations.FFSS[id] = (int)e;
                    break;
                // Keeps bit 0 of 0xFE14.
                case "SRXR":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE14, "R", 0, 0, ref e);
                    md_Declarations.SRXR[id] = (int)e;
                    break;
                case "ADC_Trim_fpga":
                    c = md_Aardvark_RALDAREN.I2C(id, 65237, "R", 7, 0, ref e);
                    // ADC_trim_FPGA is not indexed by id, so the last device read wins.
                    md_Declarations.ADC_trim_FPGA[0] = e;
                    c = md_Aardvark_RALDAREN.I2C(id, 65238, "R", 7, 0, ref e);
                    md_Declarations.ADC_trim_FPGA[1] = e;
                    break;

                // 65163 supplies Sync_E (bit 6), Sync_P (bits 3..2), Sync_J (bit 1) and Sync_5
                // (bit 0).
                case "Sync_E":
                    c = md_Aardvark_RALDAREN.I2C(id, 65163, "R", 6, 6, ref e);
                    md_Declarations.Sync_E[id] = (int)e;
                    break;
                case "Sync_J":
                    c = md_Aardvark_RALDAREN.I2C(id, 65163, "R", 1, 1, ref e);
                    md_Declarations.Sync_J[id] = (int)e;
                    break;
                case "Sync_5":
                    c = md_Aardvark_RALDAREN.I2C(id, 65163, "R", 0, 0, ref e);
                    md_Declarations.Sync_5[id] = (int)e;
                    break;
                case "Sync_P":
                    c = md_Aardvark_RALDAREN.I2C(id, 65163, "R", 3, 2, ref e);
                    md_Declarations.Sync_P[id] = (int)e;
                    break;

                // 0xFE48 supplies bb_rec from bits 1..0 and max_bb_rec from bit 2.
                case "BB_Options":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE48, "R", 1, 0, ref e);
                    md_Declarations.bb_rec[id] = e; 
                    break;
                case "max_bb_rec":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xFE48, "R", 2, 2, ref e);
                    md_Declarations.max_bb_rec[id] = e;
                    break;
                // Command 55 supplies Interleave Order (bits 3..0), Group ID (bits 7..4) and No in
                // group (bits 11..8).
                case "Interleave Order":
                    c = md_Aardvark_RALDAREN.I2C(id, 55, "R", 3, 0, ref e);
                    md_Declarations.Interleave_Order[id] = (int)e;
                    break;
                case "No in group":
                    c = md_Aardvark_RALDAREN.I2C(id, 55, "R", 11, 8, ref e);
                    md_Declarations.No_in_group[id] = (int)e;
                    break;
                case "Group ID":
                    c = md_Aardvark_RALDAREN.I2C(id, 55, "R", 7, 4, ref e);
                    md_Declarations.Group_ID[id] = (int)e;
                    break;

                // Case labels are compared exactly, so "interleave Order" with a lowercase i is a
                // different name from "Interleave Order". It reads bits 13..6 of 65177 into
                // CS2_val.
                case "interleave Order":
                    c = md_Aardvark_RALDAREN.I2C(id, 65177, "R", 13, 6, ref e);
                    md_Declarations.CS2_val[id] = (int)e;
                    break;

                // Keeps bits 5..4 of command 0xD0.
                case "Slave Address":
                    c = md_Aardvark_RALDAREN.I2C(id, 0xD0, "R", 5, 4, ref e);
                    md_Declarations.Slave_address[id] = e;
                    break;
                // Any name not listed here leaves every table unchanged, and c keeps what the
                // first switch left. That is false unless the first switch matched.
                default:
                    break;
            }
            // When the name matched in the first switch, the second switch falls to default, so
            // this returns the status from that first case.
            return c;
        }
    }
}
