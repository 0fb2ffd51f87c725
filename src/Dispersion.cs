/*
 * Computes linear-theory properties of a progressive sine wave for drawing. SetParameter stores
 * depth, period, height and phase, then Newton solves the dispersion relation for kd and fills L,
 * C, Cg and k. GetPos, GetVector and GetOvalTrace read these fields, so call them after
 * SetParameter. Each method writes its rounded result into a public field instead of returning it.
 * GetZ relies only on its arguments.
 */
using System;
using System.Drawing;
using Point = System.Drawing.Point;

namespace SinProgressive
{
    public class Dispersion
    {
        // メンバ変数宣言
        public double k, L, C, Cg, d, H, T, ep;
        public double time;
        public int retZ;
        public int x;
        public Point retPos, pt;
        public Point ArrowA, ArrowB, Vector, Cpt, Ipos;

        //サインカーブを表示するメソッド
        public void GetZ(double time, int x, double ratioH, double ratioV, 
            double T, double k, double H,
            double ep) // return : int retZ
        {
            double Z, ww, retZ_d;
            double i;
            // x is a pixel column: ratioH turns it into a horizontal distance, and ratioV scales
            // the elevation back to pixels.
            double h = x * ratioH;
            ww = 2.0*Math.PI / T;
            i = k * h - ww * time + ep;
            Z = H / 2.0 * Math.Cos(i);
            retZ_d = Z * ratioV;
            retZ =(int)Math.Round(retZ_d);
        }

        // 水深と周期を受け取り波長を求める。
        public void SetParameter(double d_in, double T_in, double H_in, double ep_in)
        {
            d = d_in;
            T = T_in;
            H = H_in;
            ep = ep_in;
            Newton();
        }

        // ニュートン法（マクローリン展開利用）で波長を求める
        public void Newton()
        {
            double u, y, yd, q1, q2, s, t;
            double Pii = 2.0 * Math.PI;

            // u is k0·d with g = 9.8, the deep-water wavenumber times the depth. The loops solve
            // q·tanh(q) = u for q = kd by Newton steps on q − u·coth(q).
            u = Pii * d / (9.8 * T * T / Pii);
            y = 10.0;
            s = 0.00001;
            yd = 0.0;

            // Above 100, tanh(kd) is taken as 1, so kd = u. Below 1, the start guess is √u, since
            // q·tanh(q) ≈ q² for small q. Example: d = 10, T = 8 gives u ≈ 0.63, which converges
            // to kd ≈ 0.887 and L ≈ 70.8.
            if (u > 100)
            {
                yd = u;
            }
            else if (u < 1)
            {
                q1 = Math.Sqrt(u);

                while (Math.Abs(y) > s)
                {
                    t = Math.Sinh(q1);
                    q2 = Math.Cosh(q1) / t;
                    yd = q1 - (q1 - u * q2) / (1 + u * (q2 * q2 - 1));
                    // y is the relative change of this step, and iteration stops once it is within
                    // 1e-5.
                    y = 1 - yd / q1;
                    q1 = yd;
                }
            }
            else
            {
                q1 = u;
                while (Math.Abs(y) > s)
                {
                    t = Math.Sinh(q1);
                    q2 = Math.Cosh(q1) / t;
                    yd = q1 - (q1 - u * q2) / (1 + u * (q2 * q2 - 1));
                    y = 1 - yd / q1;
                    q1 = yd;
                }
            }

            t = yd;

            L = Pii * d / t;
            C = Pii * d / T / t;
            q1 = Math.Sinh(2.0 * t);
            Cg = C / 2.0 * (1.0 + 2.0 * t / q1);
            k = t / d;
        }

        //任意座標における粒子の変位を描く
        public void GetPos(double time, double x, double z)
        { 
            double kz, chki, kx, t, ech, vst, vct;
            double sx, sy;
            int pos_x, pos_y;

            // z is measured from the still surface and is negative downward, so k(z + d) is height
            // above the bed. At z = −d the vertical amplitude becomes zero.
            kz = k * z;
            chki = k * d;
            kx = k * x;
            t = 2 * Math.PI/T * time;
            ech = Math.Cosh(kz + chki);
            vst = Math.Sinh(kz + chki);
            vct = Math.Sinh(chki);
            sx = -(H / 2.0) * (ech / vct) * Math.Sin(kx - t);
            sy = (H / 2.0) * (vst / vct) * Math.Cos(kx - t);


            pos_x = (int)Math.Round(sx);
            pos_y = (int)Math.Round(sy);
            retPos.X = pos_x;
            retPos.Y = pos_y;

        }  

        // 任意座標における流速を出す
        public void GetVector(double time, double x, double z)
        {
            double ecg, vast, vact;
            double vx, vy;
            int vx_pos, vy_pos;
            double Pii = 2.0 * Math.PI;

            // S is the surface orbital speed amplitude, H/2·ω.
            double S = H / 2.0 * Pii / T;
            ecg = Math.Cosh(k * z + k * d);
            vast = Math.Sinh(k * z + k * d);
            vact = Math.Sinh(k * d);

            vx = S * ecg / vact * Math.Cos(k * x - Pii / T * time);
            vy = S * vast / vact * Math.Sin(k * x - Pii / T * time);

            vx_pos = (int)Math.Round(vx);
            vy_pos = (int)Math.Round(vy);
            Vector.X = vx_pos;
            Vector.Y = vy_pos;
        }

        // Z座標を代入し、ベクトルの変位を楕円でトレースする
        public void GetOvalTrace(double z)
        {
            double kz, kd, cch, svt, svc;
            double amp_x, amp_y;
            int ix, iy;
            kz = k * z;
            kd = k * d;
            cch = Math.Cosh(kz + kd);
            svt = Math.Sinh(kz + kd);
            svc = Math.Sinh(kd);
            // These are the semi-axes of the particle orbit. At z = 0 the vertical one equals H/2
            // and the horizontal one is H/2·coth(kd).
            amp_x = (H / 2.0) * Math.Abs(cch / svc);
            amp_y = (H / 2.0) * Math.Abs(svt / svc);
            ix = (int)Math.Round(amp_x);
            iy = (int)Math.Round(amp_y);
            Cpt.X = ix;
            Cpt.Y = iy;
        }

    }
}
