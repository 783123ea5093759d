/*
 * Fits a circle to 2D points by least squares and stores the centre and radius in public fields;
 * fewer than three points or a null array return false and leave the fields unchanged.
 */
using UnityEngine;

namespace CYBEVIK.Math
{
    public class CYBEVIK_CirlcleFitting
    {
        public float m_centerX;
        public float m_centerY;
        public float m_radius;



        /// <summary>
        ///最小二乘法  
        /// </summary>  
        public bool LeastSquaresFitting(Vector2[] points)
        {
            if (points == null)
            {
                return false;
            }
            int sum = points.Length;
            if (sum < 3)
            {
                return false;
            }

            int i;

            // Accumulators for the sums of x, y, x², y², x³, y³, xy, xy² and x²y over all points,
            // in that order, despite their names.
            double x = 0, y = 0, x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0, x1y1 = 0, x1y2 = 0, x2y1 = 0;

            for (i = 0; i < sum; i++)
            {

                x += points[i].x;                     //  x
                y += points[i].y;                     //  y 
                x1 += points[i].x * points[i].x;      //  x平方
                y1 += points[i].y * points[i].y;      //  y平方
                x2 += points[i].x * points[i].x * points[i].x;
                y2 += points[i].y * points[i].y * points[i].y;
                x3 += points[i].x * points[i].y;
                x1y1 += points[i].x * points[i].y * points[i].y;     //    x*y平方
                x1y2 += points[i].x * points[i].x * points[i].y;     //    y*x平方

            }

            double a, b, c, d, e;
            double B = sum;

            a = B * x1 - x * x;
            b = B * x3 - x * y;
            c = B * x2 + B * x1y1 - (x1 + y1) * x;
            d = B * y1 - y * y;
            e = B * x1y2 + B * y2 - (x1 + y1) * y;

            double A, E, C;
            // n0, n1 and n2 solve for D, E and F in x² + y² + Dx + Ey + F = 0; collinear points
            // make the denominators zero and the results non-finite.
            double n0 = (e * b - c * d) / (a * d - b * b);
            double n1 = (e * a - c * b) / (b * b - d * a);
            double n2 = -(n0 * x + n1 * y + x1 + y1) / B;

            // Centre is (-D/2, -E/2) and radius sqrt(D² + E² - 4F)/2; e.g. (1,0), (0,1), (-1,0)
            // give D = E = 0, F = -1, centre (0,0), radius 1.
            double sqrt = Mathf.Sqrt((float)(n0 * n0 + n1 * n1 - 4 * n2));
            A = n0 / -2.0;
            E = n1 / -2.0;
            C = sqrt / 2.0;

            m_centerX = (float)A;
            m_centerY = (float)E;
            m_radius = (float)C;


            return true;
        }
    }
}
