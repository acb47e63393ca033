/*
 * Stretches an image to a target size by repeating one chosen column and row instead of scaling
 * everything. ScaleImage runs the width pass and then the height pass on its result, disposing the
 * intermediate bitmap. Each pass copies the part before the widen position at 1:1, stretches a
 * single one-pixel line at that position over the extra space, and copies the rest at 1:1 against
 * the far edge. When the image is already at least the target size along an axis, it is simply
 * scaled to fit that axis.
 */
using System;
using System.Drawing;

namespace SportsDriveRecorder.Util
{
    class ImageUtil
    {
        private ImageUtil() { }

        /// <summary>
        /// ビットマップを指定したサイズ、歪ませるX, Yに合わせて伸縮します
        /// </summary>
        /// <param name="src">対象のイメージ</param>
        /// <param name="drawSize">倍率</param>
        /// <param name="widenX">歪ませるX</param>
        /// <param name="widenY">歪ませるY</param>
        /// <returns>リサイズ済みイメージ</returns>
        public static Bitmap ScaleImage(Image src, Size drawSize, int widenX, int widenY)
        {
            // A null image gives null; the caller owns and must dispose the returned bitmap.
            if (src == null) { return null; }

            using (Bitmap bitmap = ScaleImageWidth(src, drawSize.Width, widenX))
            {
                return ScaleImageHeight(bitmap, drawSize.Height, widenY);
            }
        }

        /// <summary>
        /// ビットマップを指定した幅、歪ませるXに合わせて伸縮します
        /// </summary>
        /// <param name="src">対象のイメージ</param>
        /// <param name="drawWidth">描画サイズの幅</param>
        /// <param name="widenX">歪ませるX</param>
        /// <returns>リサイズ済みイメージ</returns>
        private static Bitmap ScaleImageWidth(Image src, int drawWidth, int widenX)
        {
            if (src == null) { return null; }

            // The result always has the requested width and the source height.
            Bitmap dest = new Bitmap(drawWidth, src.Height);
            // Example: source width 10, target 30, widenX 4. stepWidth is 1, srcXPos1 is 4 and
            // srcWidth3 is 10 - 1 - 4 = 5, so columns 0 to 3 stay at 0 to 3. Column 4 is stretched
            // over x 4 to 24, a width of 30 - 4 - 5 = 21, and columns 5 to 9 land at 25 to 29.
            if (src.Width < drawWidth)
            {
                using (Graphics g = Graphics.FromImage(dest))
                {
                    // ズレるピクセルの幅
                    int stepWidth = (widenX < 0 || widenX >= src.Width ? 0 : 1);
                    
                    // div1
                    int srcXPos1 = Math.Max(widenX, 0);

                    // div3
                    int srcWidth3 = src.Width - stepWidth - srcXPos1;

                    // div2
                    if (stepWidth > 0)
                    {
                        // The middle band is drawn first, and the two 1:1 bands are drawn
                        // afterwards on either side of it.
                        Rectangle srcRect = new Rectangle(widenX, 0, stepWidth, src.Height);
                        Rectangle destRect = new Rectangle(srcXPos1, 0, dest.Width - srcXPos1 - srcWidth3, dest.Height);
                        g.DrawImage(src, destRect, srcRect, GraphicsUnit.Pixel);
                    }

                    // div1
                    if (srcXPos1 > 0)
                    {
                        Rectangle srcRect = new Rectangle(0, 0, srcXPos1, src.Height);
                        Rectangle destRect = new Rectangle(0, 0, srcXPos1, dest.Height);
                        g.DrawImage(src, destRect, srcRect, GraphicsUnit.Pixel);
                    }

                    // div3
                    if (srcWidth3 > 0)
                    {
                        Rectangle srcRect = new Rectangle(srcXPos1 + stepWidth, 0, srcWidth3, src.Height);
                        Rectangle destRect = new Rectangle(dest.Width - srcWidth3, 0, srcWidth3, dest.Height);
                        g.DrawImage(src, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                }
            }
            else
            {
                using (Graphics g = Graphics.FromImage(dest))
                {
                    // A source as wide as the target or wider is scaled as a whole to drawWidth in
                    // one draw.
                    g.DrawImage(src, 0, 0, drawWidth, src.Height);
                }
            }
            return dest;
        }

        /// <summary>
        /// ビットマップを指定した高さ、歪ませるYに合わせて伸縮します
        /// </summary>
        /// <param name="src">対象のイメージ</param>
        /// <param name="drawHeight">描画サイズの高さ</param>
        /// <param name="widenY">歪ませるY</param>
        /// <returns>リサイズ済みイメージ</returns>
        private static Bitmap ScaleImageHeight(Image src, int drawHeight, int widenY)
        {
            if (src == null) { return null; }

            // The result always has the source width and the requested height.
            Bitmap dest = new Bitmap(src.Width, drawHeight);
            // Example: source height 8, target 20, widenY 3. srcYPos1 is 3 and srcHeight3 is 8 - 1
            // - 3 = 4, so rows 0 to 2 stay put. Row 3 fills y 3 to 15, a height of 13, and rows 4
            // to 7 land at 16 to 19.
            if (src.Height < drawHeight)
            {
                using (Graphics g = Graphics.FromImage(dest))
                {
                    // ズレるピクセルの幅
                    int stepHeight = (widenY < 0 || widenY >= src.Height ? 0 : 1);
                    
                    // div1
                    int srcYPos1 = Math.Max(widenY, 0);

                    // div3
                    int srcHeight3 = src.Height - stepHeight - srcYPos1;

                    // div2
                    if (stepHeight > 0)
                    {
                        // Stretches the single source row at widenY over the space between the top
                        // and bottom bands.
                        Rectangle srcRect = new Rectangle(0, widenY, src.Width, stepHeight);
                        Rectangle destRect = new Rectangle(0, srcYPos1, dest.Width, dest.Height - srcYPos1 - srcHeight3);
                        g.DrawImage(src, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                    
                    // div1
                    if (srcYPos1 > 0)
                    {
                        Rectangle srcRect = new Rectangle(0, 0, src.Width, srcYPos1);
                        Rectangle destRect = new Rectangle(0, 0, dest.Width, srcYPos1);
                        g.DrawImage(src, destRect, srcRect, GraphicsUnit.Pixel);
                    }

                    // div3
                    if (srcHeight3 > 0)
                    {
                        Rectangle srcRect = new Rectangle(0, srcYPos1 + stepHeight, src.Width, srcHeight3);
                        Rectangle destRect = new Rectangle(0, dest.Height - srcHeight3, dest.Width, srcHeight3);
                        g.DrawImage(src, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                }
            }
            else
            {
                using (Graphics g = Graphics.FromImage(dest))
                {
                    // Whole-image scale to drawHeight when the source is already at least that
                    // tall.
                    g.DrawImage(src, 0, 0, src.Width, drawHeight);
                }
            }
            return dest;
        }

    }
}
