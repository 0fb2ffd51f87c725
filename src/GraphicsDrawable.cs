/*
 * Draws a linear water-wave diagram on a MAUI canvas: a grid one wavelength wide and one depth
 * deep, particle orbit ellipses, the free surface, velocity arrows and displaced particles. Draw
 * converts the phase from degrees and passes depth, period, height and phase to a
 * Dispersion_Drawable, whose Newton step solves for wavenumber and wavelength. The other
 * Dispersion_Drawable methods then leave elevation, displacement, velocity or ellipse size for
 * each grid point in its public fields, which Draw scales to pixels. The time field sets the
 * wave's phase for each redraw.
 */
namespace SinProgressive;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Drawing;
using System.Numerics;
using System.Xml.Linq;
using Point = Microsoft.Maui.Graphics.Point;

public class GraphicsDrawable : IDrawable
{
    public Point pt = new Point();
    public Point cpt = new Point();
    public Point yApt = new Point();
    public Point yBpt = new Point();
    public Point retPos = new Point();
    public Point Vector = new Point();
    public Point Cpt = new Point();
    /// <summary>
    /// Draw declares locals with many of these names (ij, k, L, x_div, h_hvoid, ratioH, ratioV,
    /// ratio and others), which hide the fields inside Draw.
    /// </summary>
    public int i;
    public int j;
    public int ij;
    /// <summary>
    /// The vlines grid columns span one wavelength and the hlines rows span the full depth, so each
    /// column is L/8 of the wave.
    /// </summary>
    public int vlines = 8;
    public int hlines = 4;
    /// <summary>
    /// Width and height in pixels of each particle marker.
    /// </summary>
    public int dot = 3;
    public int x;
    public int z;
    public int cptX;
    public int cptZ;
    public int x1;
    public int z1;
    public int x2;
    public int z2;
    public int retZ;
    public int h_height;
    public int h_width;
    public int h_hvoid;
    public int x_div;
    public int h_real;
    public int z_div;
    public int x_now; 
    public int z_now;
    public int x_next; 
    public int z_next;
    public int retZ_now; 
    public int retZ_next;
    public int plotyn;

    public double k;
    public double L;
    public double C;
    public double Cg;
    public double dt;
    public double xx;
    public double zz;
    public double ratioH;
    public double ratioV;
    public double ratio;
    /// <summary>
    /// Draw uses time in the ωt term, in the same units as T.
    /// </summary>
    public double time;
    public double d;  // 수심
    public double H; // 파고
    public double T; // 주기
    public double ep; // 초기 위상
    /// <summary>
    /// Draw sets these to 350 and 800 on every call, so the layout is in fixed pixels and not the
    /// size of dirtyRect.
    /// </summary>
    public int screenH;
    public int screenW;
    
    public void Draw(ICanvas g, RectF dirtyRect)
    {
        // The ep field holds degrees; this radian local hides it and is what SetParameter and GetZ
        // receive.
        double ep = Math.PI * this.ep / 180;
        Dispersion_Drawable spd = new Dispersion_Drawable();
        spd.SetParameter(d, T, H, ep);
        double k = spd.k;
        double L = spd.L;
        screenH = 350;
        screenW = 800;

        int h_height = screenH;
        int h_width = screenW;
    
        // With 800×350: x_div = round(800/8) = 100, h_hvoid = 2·round(350/6) = 116, z_div = 58 and
        // h_real = 234, so still water is at y = 116 and the bottom row at 348.
        int x_div = (int)Math.Round((double)h_width / vlines);
        int h_hvoid = 2 * (int)Math.Round((double)h_height / (hlines + 2));
        
        int h_real = h_height - h_hvoid;
        int z_div = (int)Math.Round((double)h_height / (hlines + 2));
        // ratioH is metres per pixel, so 800 pixels span one wavelength; ratioV is pixels per
        // metre, e.g. d = 10 gives 234/10/2 = 11.7.
        double ratioH = L / h_width;
        double ratioV = h_real / d / 2;
        double ratio = ratioV;
        int ij = 20;
        int ij_x2 = ij * 2;

        g.FillColor = Colors.Green;
        g.FillRectangle(dirtyRect);

        g.StrokeColor = Colors.LightGray;  
        g.StrokeSize = 1;
        //Line Draw
        for (int i = 0; i <= vlines; i++)
        {
            // Vertical lines at x = 40, 140, …, 840 run from still water to the canvas bottom.
            g.DrawLine(
            ij_x2 + i * x_div,
            h_hvoid,
            ij_x2 + i * x_div,
            h_height);
        }
        for (int j = 0; j <= hlines; j++)
        {
            g.DrawLine(
                ij_x2,
                h_hvoid + j * z_div,
                ij_x2 + h_width,
                h_hvoid + j * z_div);
        }

        g.StrokeColor = Colors.Yellow;
        g.StrokeSize = 1;
        for (int i_yel = 0; i_yel <= vlines; i_yel++)
        {
            // x is 20 + i·100; adding ij again and subtracting cptX centres each ellipse on the
            // grid column at 40 + i·100.
            int x = ij + i_yel * x_div;
            for (int j_yel = 0; j_yel <= hlines; j_yel++)
            {
                int z = h_hvoid + j_yel * z_div;
                // Depth in metres, from 0 at the surface to −d at the bottom row.
                double zz = -j_yel * d / hlines;
                spd.GetOvalTrace(zz);
                // Point here is Microsoft.Maui.Graphics.Point with double coordinates, so each
                // semi-axis is rounded only once scaled to pixels.
                cpt = spd.Cpt;
                int cptX = (int)Math.Round( cpt.X * ratio , MidpointRounding.AwayFromZero);
                int cptZ = (int)Math.Round( cpt.Y * ratio , MidpointRounding.AwayFromZero);
                int x1 = ij + x - cptX;
                int z1 = z - cptZ;
                // At the bottom row sinh(k(z+d)) is zero, so the vertical semi-axis rounds to 0
                // and the orbit is drawn as a horizontal segment of length 2·cptX.
                if (cptZ == 0)
                {
                    int x2 = x1 + cptX * 2;
                    int z2 = z1 + cptZ * 2;
                    g.DrawLine(x1, z1, x2, z2);
                }
                if (cptZ != 0)
                {
                    // DrawEllipse takes the top-left corner and the full width and height, hence
                    // the doubled semi-axes.
                    g.DrawEllipse(x1, z1, cptX * 2, cptZ * 2);
                }
            }
        }

        //Sin Wave

        g.StrokeColor = Microsoft.Maui.Graphics.Colors.Black;
        g.StrokeSize = 2;
        x_now = ij_x2;
        // Each step draws a one-pixel segment, evaluating the surface at both ends, over pixel
        // offsets 0 to 800.
        while (x_now <= ij_x2 + h_width)
        {
            x_next = x_now + 1;
            spd.GetZ(time, x_now - ij_x2, ratioH, ratioV, T, k, H, ep);
            retZ_now = spd.retZ;
            spd.GetZ(time, x_next - ij_x2, ratioH, ratioV, T, k, H, ep);
            retZ_next = spd.retZ;
            // Screen y grows downward, so elevation is subtracted; e.g. H = 2, d = 10 puts the
            // crest round(1·11.7) = 12 pixels above y = 116.
            z_now = h_hvoid - retZ_now;
            z_next = h_hvoid - retZ_next;
            g.DrawLine(x_now, z_now, x_next, z_next);
            x_now++;
        }

        g.StrokeColor = Microsoft.Maui.Graphics.Colors.Red;
        g.StrokeSize = 2;

        //Draw Vector
        for (int j_vec = 0; j_vec <= hlines; j_vec++)
        {
            int z = h_hvoid + j_vec * z_div;
            double zz = -j_vec * d / hlines;
            for (int i_vec = 0; i_vec <= vlines; i_vec++)
            {
                int x = ij_x2 + i_vec * x_div;
                // i·L/8 is column i in metres, since 100 pixels times ratioH = L/800 gives L/8.
                double xx = i_vec * L / vlines;
                spd.GetVector(time, xx, zz);
                cpt = spd.Vector;
                int x2 = (int)Math.Round( x + cpt.X * ratio);
                int z2 = (int)Math.Round( z - cpt.Y *ratio);
                g.DrawLine(x, z, x2, z2);
            }
        }

        //Draw Paticle

        g.StrokeColor = Microsoft.Maui.Graphics.Colors.Black;
        g.StrokeSize = 2;
        for (int j_par = 0; j_par <= hlines; j_par++)
        {
            int z = h_hvoid + j_par * z_div;
            double zz = -j_par * d / hlines;
            for (int i_par = 0; i_par <= vlines; i_par++)
            {
                int x = ij_x2 + i_par * x_div;
                double xx = i_par * L / vlines;
                spd.GetPos(time, xx, zz);
                pt = spd.retPos;
                int x1 = (int)Math.Round( x + pt.X * ratio);
                int z1 = (int)Math.Round( z - pt.Y * ratio);
                // The dot's top-left corner sits at the displaced particle, which lies on the
                // yellow ellipse of the same grid point.
                g.DrawEllipse(x1, z1, dot, dot);
            }
        }
    }

    /// <summary>
    /// SetParameter must run first: GetPos, GetVector and GetOvalTrace read k, d, H and T from
    /// these fields, and GetPos and GetVector read ep too.
    /// </summary>
    public class  Dispersion_Drawable
    {
        /// <summary>
        /// k, L, C (phase speed) and Cg (group speed) are written by Newton; d, H, T and ep hold
        /// SetParameter's inputs.
        /// </summary>
        public double k;
        public double L;
        public double C;
        public double Cg;
        public double d;
        public double H;
        public double T;
        public double ep;
        public double time;
        /// <summary>
        /// retZ, retPos, Vector and Cpt hold the last results of GetZ, GetPos, GetVector and
        /// GetOvalTrace.
        /// </summary>
        public int retZ;
        public int x;
        public Point retPos = new Point();
        public Point pt = new Point();
        public Point ArrowA = new Point();
        public Point ArrowB = new Point();
        public Point Vector = new Point();
        public Point Cpt = new Point();
        public Point Ipos = new Point();

        //파고, 주기, 초기위상, 수심, 위치, 시간
        public void GetZ(double time, int x, double ratioH, double ratioV, double T, double k, double H, double ep)
        {
            // GetZ uses its T, k, H and ep arguments rather than the fields.
            double z;
            double xx = x * ratioH; //Screen -> coor
            double w = 2 * Math.PI / T;
            z = H / 2 * Math.Cos(k * xx - w * time + ep);
            retZ = (int)Math.Round(z * ratioV);  //int z => coor -> Screen 
        }
        /// <summary>
        /// ep_in must be in radians, since GetPos and GetVector add it straight into the phase.
        /// </summary>
        public void SetParameter(double d_in, double T_in, double H_in, double ep_in)
        {
            d = d_in;
            T = T_in;
            H = H_in;
            ep = ep_in;
            Newton();
        }
        /// <summary>
        /// Solves q·tanh(q) = F for q = kd by Newton's method.
        /// </summary>
        public void Newton()
        {
            double MyPi = 2 * Math.PI;
            // F = d·2π/L0 with deep-water wavelength L0 = gT²/2π; d = 10, T = 8 gives L0 ≈ 99.8
            // and F ≈ 0.63, the F < 1 branch.
            double F = d * MyPi / (9.8 * T * T / MyPi);  
            double fg = 100; //threshhold = 100;
            double goo = 10;
            double eps = 0.00001;
            double q = 0;

            // Above 100, tanh(q) is effectively 1, so q = F without iterating.
            if (F > fg)
            {
                q = F;
            }
            else if (F < 1)
            {
                // For small F, tanh(q) ≈ q gives the start √F, about 0.79 in the example.
                double g = Math.Sqrt(F);
                while (Math.Abs(goo) > eps)
                {
                    double snh = Math.Sinh(g);
                    double csh = Math.Cosh(g) / snh;
                    // Newton step for g − F·coth(g), whose derivative is 1 + F·(coth²g − 1); csh
                    // holds coth(g).
                    q = g - (g - F * csh) / (1 + F * (csh * csh - 1));
                    // The loop stops once the relative change is 1e-5 or less.
                    goo = 1 - q / g;
                    g = q;
                }
            }
            else
            {
                double g = F;
                while (Math.Abs(goo) > eps)
                {
                    double snh = Math.Sinh(g);
                    double csh = Math.Cosh(g) / snh;
                    q = g - (g - F * csh) / (1 + F * (csh * csh - 1));
                    goo = 1 - q / g;
                    g = q;
                }
            }
            double kk = q;
            // L = 2π/k, C = L/T and Cg = C/2·(1 + 2kd/sinh 2kd), all from q = kd.
            L = MyPi * d / kk;
            C = MyPi * d / T / kk;
            double sinh2q = Math.Sinh(2d * kk);
            Cg = C / 2 * (1 + 2 * kk / sinh2q);
            k = kk / d;
        }
        /// <summary>
        /// Displacement of a particle from rest point (x, z), z ≤ 0: −H/2·cosh k(z+d)/sinh kd·sin θ
        /// across and H/2·sinh k(z+d)/sinh kd·cos θ up, with θ = kx − ωt + ε.
        /// </summary>
        public void GetPos(double time, double x, double z)
        {
            double kdd = 0; double zz; double xx;
            kdd = k * d;
            zz = k * z;
            xx = k * x;
            double wt = 2 * Math.PI / T * time;
            double coshkzd = Math.Cosh(zz + kdd);
            double sinhkzd = Math.Sinh(zz + kdd);
            double sinhkd = Math.Sinh(kdd);
            double Px = -H / 2 * coshkzd / sinhkd * Math.Sin(xx - wt + ep);
            double Pz = H / 2 * sinhkzd / sinhkd * Math.Cos(xx - wt + ep);
            retPos.X = Px; retPos.Y = Pz;       //position.x position.z
        }
        public void GetVector(double time, double x, double z)
        {
            double CoshF = 0;
            double SinhF = 0;
            double SinhBA = 0;
            double ArrowXX = 0;
            double ArrowZZ = 0;
            double w = 0;
            // w is 2π, so w/T is ω and avT = Hω/2; the result is the time derivative of GetPos's
            // displacement.
            w = 2 * Math.PI;
            double kdd = k * d;
            double zz = k * z;
            double avT = H / 2 * w / T;
            CoshF = Math.Cosh(zz + kdd);
            SinhF = Math.Sinh(zz + kdd);
            SinhBA = Math.Sinh(kdd);
            ArrowXX = avT * CoshF / SinhBA * Math.Cos(k * x - w / T * time + ep);
            ArrowZZ = avT * SinhF / SinhBA * Math.Sin(k * x - w / T * time + ep);
            Vector.X = ArrowXX; Vector.Y = ArrowZZ;       //position.x position.z
        }

        /// <summary>
        /// Orbit semi-axes at depth z: Cpt.Y is H/2 at z = 0 and 0 at z = −d.
        /// </summary>
        public void GetOvalTrace(double z)
        {
            double kdd = k * (z + d);
            double kd = k * d;
            double cosh_kdd = Math.Cosh(kdd);
            double sinh_kdd = Math.Sinh(kdd);
            double sinh_kd = Math.Sinh(kd);
            double FF1 = H / 2 * (cosh_kdd / sinh_kd);
            double FF2 = H / 2 * (sinh_kdd / sinh_kd);
            Cpt.X = FF1; Cpt.Y = FF2;
        }
    }

}
