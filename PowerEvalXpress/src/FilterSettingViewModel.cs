using System;
using System.Numerics;
using Avalonia;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic.CompilerServices;

namespace Power_EvalXpress.Views
{
    /// <summary>
    /// The loop filter page: the gain curve of the filter FilterMode (0 normal, 1 light load,
    /// 2 soft start) on a log-frequency / dB plot, and its handles: pole frequency and HF gain
    /// (HFGF), LF gain at 10 Hz (LFG), the extra pole (EF; filters 0 and 2 only) and the zero (ZF,
    /// on the rising part of the curve, at the zero frequency). Moving a handle sets its register
    /// and writes "Filter" (queued until Apply while the page is shown).
    /// The curve is |(LF + HF) x EP| with LF = d LFG x 10 Hz / (j f), an integrator whose gain at
    /// 10 Hz is the LF gain; HF = c HFG (z - b) / (z - a); EP = (1 - e) / (1 - e / z) (none for
    /// e = 0); z = exp(j 2 pi f / Filter_Freq).
    /// </summary>
    public partial class FilterSettingViewModel : BaseViewModel
    {
        // Plot: X = 60 + 150 px per decade from 1 Hz to 1 MHz; Y = 20 + 3.5 px per dB from 120 dB
        // down to -20 dB.
        private const double X0 = 60, PxPerDecade = 150, FMin = 1, FMax = 1e6;
        private const double Y0 = 20, PxPerDb = 3.5, DbMax = 120, DbMin = -20;

        private RootViewModelADP1055 root;
        private Action<Point, Point, Pen, int> drawLines;
        private Action clearCanvas;
        private string Name = "0";
        private readonly Pen curvePen = new Pen(Brushes.Blue, 2);
        private readonly Pen gridPen = new Pen(Brushes.LightGray, 1);
        private readonly Pen rangePen = new Pen(Brushes.Orange, 2);

        [ObservableProperty] public int _filterMode;
        [ObservableProperty] public bool _isPZVis;
        [ObservableProperty] public bool _isHFVis;
        [ObservableProperty] public bool _isLFVis;
        [ObservableProperty] public bool _isEFVis;
        [ObservableProperty] public string _reading;
        // Top-left corners of the handles (centre less 28, 30, 30 and 15, as the view moves them).
        [ObservableProperty] public double _hFGFLeft;
        [ObservableProperty] public double _hFGFTop;
        [ObservableProperty] public double _lFGLeft;
        [ObservableProperty] public double _lFGTop;
        [ObservableProperty] public double _eFLeft;
        [ObservableProperty] public double _eFTop = 430;
        [ObservableProperty] public double _zFLeft;
        [ObservableProperty] public double _zFTop;

        public FilterSettingViewModel(RootViewModelADP1055 adp1055, Action<Point, Point, Pen, int> drawLines, Action clearCanvas)
        {
            root = adp1055;
            this.drawLines = drawLines;
            this.clearCanvas = clearCanvas;
            md_Declarations.isTabLoaded = false;
            md_Conversion.Get_Val("DUpdate", Id);
            md_Conversion.Get_Val("Filter", Id);
            md_Conversion.Get_Val("LF Gain", Id);
            md_Conversion.Get_Val("NL Gain", Id);
            md_Conversion.Get_Val("Double NL Gain", Id);
            Redraw();
            md_Declarations.isTabLoaded = true;
        }

        private int Id => Conversions.ToInteger(Name);

        partial void OnFilterModeChanged(int value)
        {
            Redraw();
        }

        public double F_2_X(float f)
        {
            double decades = Math.Log10(f / FMin);
            return X0 + PxPerDecade * (double.IsNaN(decades) ? 0 : Math.Clamp(decades, 0, Math.Log10(FMax / FMin)));
        }

        private double X_2_F(double x)
        {
            return FMin * Math.Pow(10, (x - X0) / PxPerDecade);
        }

        public double Db_2_Y(float db)
        {
            return Y0 + PxPerDb * (DbMax - (float.IsNaN(db) ? DbMin : Math.Clamp(db, DbMin, DbMax)));
        }

        private double Y_2_Db(double y)
        {
            return DbMax - (y - Y0) / PxPerDb;
        }

        public float R_2_PF(int id, float a) => md_Conversion.R_2_PF(id, a);

        public float R_2_LG(int id, int d) => md_Conversion.R_2_LG(id, d);

        /// <summary>
        /// Plot Y of the zero handle at the lowest zero frequency fzMin, for pole a, HF gain c and
        /// zero b: the rising part of the curve falls 20 dB a decade from the HF gain at the pole.
        /// </summary>
        public double calc_ZF_Move_MaxY(float fzMin, float a, float c, float b)
        {
            return Db_2_Y((float)(md_Conversion.R_2_HG(Id, a, b, c) - 20 * Math.Log10(md_Conversion.R_2_PF(Id, a) / fzMin)));
        }

        // The coefficient (register / 256, register within lo..hi) whose frequency is f.
        private float Coefficient(double f, int lo, int hi)
        {
            double reg = Math.Round(256 * Math.Exp(-2 * Math.PI * f / md_Declarations.Filter_Freq[Id]));
            return (float)(Math.Clamp(double.IsNaN(reg) ? lo : reg, lo, hi) / 256);
        }

        public void updateCurvesFromHFGPF(Point pos)
        {
            int m = FilterMode;
            if (!IsHFVis)
            {
                IsHFVis = true;
                float b = md_Declarations.Bu_ZeroFreq[m, Id];
                double left = F_2_X(R_2_PF(Id, 0.9765625F)), right = F_2_X(R_2_PF(Id, 0.2265625F));
                double top = Db_2_Y(md_Conversion.R_2_HG(Id, 0.2265625F, b, 255)), bottom = Db_2_Y(md_Conversion.R_2_HG(Id, 0.9765625F, b, 1));
                DrawRange(new Point(left, top), new Point(right, top), new Point(right, bottom), new Point(left, bottom), new Point(left, top));
            }
            float a = Coefficient(X_2_F(pos.X), 58, 250);
            double c = Math.Pow(10, Y_2_Db(pos.Y) / 20) * (1 + a) / (md_Declarations.HFG * (1 + md_Declarations.Bu_ZeroFreq[m, Id]));
            md_Declarations.Au_PoleFreq[m, Id] = a;
            md_Declarations.Cu_HFGain[m, Id] = (float)Math.Clamp(Math.Round(double.IsNaN(c) ? 1 : c), 1, 255);
            Changed();
        }

        public void updateCurvesFromLFG(Point pos)
        {
            int m = FilterMode;
            if (!IsLFVis)
            {
                IsLFVis = true;
                DrawRange(new Point(F_2_X(10), Db_2_Y(R_2_LG(Id, 255))), new Point(F_2_X(10), Db_2_Y(R_2_LG(Id, 1))));
            }
            // The register holds d times 2 when DUpdate is 1 (Get_Val / Set_Val "Filter").
            int q = md_Declarations.DUpdate[Id] == 1 ? 2 : 1;
            double reg = Math.Round(Math.Pow(10, Y_2_Db(pos.Y) / 20) / md_Declarations.LFG * q);
            md_Declarations.Du_LFGain[m, Id] = (float)Math.Clamp(double.IsNaN(reg) ? 1 : reg, 1, 255) / q;
            Changed();
        }

        public void updateCurvesFromEF(Point pos)
        {
            if (!IsPZVis)
            {
                IsPZVis = true;
                DrawRange(new Point(F_2_X(R_2_PF(Id, 0.9921875F)), pos.Y), new Point(F_2_X(R_2_PF(Id, 0.00390625F)), pos.Y));
            }
            md_Declarations.Eu_Freq[FilterMode, Id] = Coefficient(X_2_F(pos.X), 1, 254);
            Changed();
        }

        public void updateCurvesFromZF(Point pos)
        {
            int m = FilterMode;
            float a = md_Declarations.Au_PoleFreq[m, Id];
            if (!IsPZVis)
            {
                IsPZVis = true;
                float fzMin = R_2_PF(Id, 0.9921875F);
                DrawRange(new Point(F_2_X(md_Declarations.PoleFreq[m, Id]), Db_2_Y(md_Declarations.HFGain[m, Id])),
                          new Point(F_2_X(fzMin), calc_ZF_Move_MaxY(fzMin, a, md_Declarations.Cu_HFGain[m, Id], md_Declarations.Bu_ZeroFreq[m, Id])));
            }
            // The zero lies where the rising part, 20 dB a decade up to the HF gain at the pole, has
            // the handle's gain.
            double fz = md_Declarations.PoleFreq[m, Id] * Math.Pow(10, (Y_2_Db(pos.Y) - md_Declarations.HFGain[m, Id]) / 20);
            md_Declarations.Bu_ZeroFreq[m, Id] = Coefficient(fz, 1, 254);
            Changed();
        }

        private void DrawRange(params Point[] points)
        {
            for (int k = 1; k < points.Length; k++)
            {
                drawLines(points[k - 1], points[k], rangePen, 1);
            }
        }

        // Derives the frequencies and gains from the registers again, writes them and redraws.
        private void Changed()
        {
            int m = FilterMode;
            md_Declarations.ZeroFreq[m, Id] = md_Conversion.R_2_ZF(Id, md_Declarations.Bu_ZeroFreq[m, Id]);
            md_Declarations.PoleFreq[m, Id] = md_Conversion.R_2_PF(Id, md_Declarations.Au_PoleFreq[m, Id]);
            md_Declarations.LFGain[m, Id] = md_Conversion.R_2_LG(Id, md_Declarations.Du_LFGain[m, Id]);
            md_Declarations.HFGain[m, Id] = md_Conversion.R_2_HG(Id, md_Declarations.Au_PoleFreq[m, Id], md_Declarations.Bu_ZeroFreq[m, Id], md_Declarations.Cu_HFGain[m, Id]);
            md_Declarations.EFreq[m, Id] = md_Conversion.R_2_PF(Id, md_Declarations.Eu_Freq[m, Id]);
            md_Conversion.Set_Val("Filter", Id);
            Redraw();
        }

        /// <summary>
        /// Draws the grid and the curve of the filter shown, and puts the handles on it.
        /// </summary>
        private void Redraw()
        {
            int m = FilterMode;
            clearCanvas();
            for (double f = FMin; f <= FMax; f *= 10)
            {
                drawLines(new Point(F_2_X((float)f), Db_2_Y((float)DbMax)), new Point(F_2_X((float)f), Db_2_Y((float)DbMin)), gridPen, 0);
            }
            for (double db = DbMin; db <= DbMax; db += 20)
            {
                drawLines(new Point(X0, Db_2_Y((float)db)), new Point(F_2_X((float)FMax), Db_2_Y((float)db)), gridPen, 0);
            }

            double rate = md_Declarations.Filter_Freq[Id];
            double d = md_Declarations.Du_LFGain[m, Id] * md_Declarations.LFG, c = md_Declarations.Cu_HFGain[m, Id] * md_Declarations.HFG;
            double a = md_Declarations.Au_PoleFreq[m, Id], b = md_Declarations.Bu_ZeroFreq[m, Id], e = md_Declarations.Eu_Freq[m, Id];
            Point? last = null;
            for (double f = FMin; f <= Math.Min(rate / 2, FMax); f *= 1.05)
            {
                Complex z = Complex.FromPolarCoordinates(1, 2 * Math.PI * f / rate);
                Complex h = (new Complex(0, -d * 10 / f) + c * (z - b) / (z - a)) * (1 - e) / (1 - e / z);
                Point point = new Point(F_2_X((float)f), Db_2_Y((float)(20 * Math.Log10(h.Magnitude))));
                if (last != null)
                {
                    drawLines(last.Value, point, curvePen, 0);
                }
                last = point;
            }

            HFGFLeft = F_2_X(md_Declarations.PoleFreq[m, Id]) - 28;
            HFGFTop = Db_2_Y(md_Declarations.HFGain[m, Id]) - 28;
            LFGLeft = F_2_X(10) - 30;
            LFGTop = Db_2_Y(md_Declarations.LFGain[m, Id]) - 30;
            EFLeft = F_2_X(md_Declarations.EFreq[m, Id]) - 30;
            IsEFVis = m != 1;
            ZFLeft = F_2_X(md_Declarations.ZeroFreq[m, Id]) - 15;
            ZFTop = Db_2_Y((float)(md_Declarations.HFGain[m, Id] - 20 * Math.Log10(md_Declarations.PoleFreq[m, Id] / md_Declarations.ZeroFreq[m, Id]))) - 15;
            Reading = string.Format("Zero {0:0} Hz   Pole {1:0} Hz   Extra pole {2:0} Hz   LF gain {3:0.0} dB   HF gain {4:0.0} dB",
                md_Declarations.ZeroFreq[m, Id], md_Declarations.PoleFreq[m, Id], md_Declarations.EFreq[m, Id], md_Declarations.LFGain[m, Id], md_Declarations.HFGain[m, Id]);
        }

        [RelayCommand]
        private void CloseBtn()
        {
            EntityStruct item = null;
            foreach (EntityStruct i in root.FooterItems)
            {
                if (i.BtnName == FeatureList.ADP1055FilterSetting)
                {
                    item = i;
                    break;
                }
            }
            root.FooterItems.Remove(item);
            int count = root.FooterItems.Count;
            root.Feature = count > 0 ? root.FooterItems[count - 1].BtnName : FeatureList.InvalidateFeature;
        }
    }
}
