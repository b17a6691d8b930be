using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DORVEZO.Server
{
    /// <summary>
    /// Static helpers that scale or crop an Image into a new Bitmap; the Graphics and brush objects
    /// made here are not disposed.
    /// </summary>
    class ImageHelper
    {
        /// <summary>
        /// Возвращает изображение, размер которого не превышает заданный. Если изображение умещается в рамки указанного размера, оно возвращается без изменений.
        /// При изменении размера изображения сохраняются его пропорции.
        /// Если задан 0 параметр, изображение меняет размер до указанного в одном измерении.
        /// </summary>
        /// <param name="image">Изображение, которое нужно изменить</param>
        /// <param name="maxWidth">Максимальная ширина результирующего изображения в пикселах (0 - без ограничения)</param>
        /// <param name="maxHeight">Максимальная высота результирующего изображения в пикселах (0 - без ограничения)</param>
        /// <param name="sizeChanged">Определяет необходимо ли было изменять размер изображения</param>
        public static Image ToMaxSize(Image image, int maxWidth, int maxHeight, out bool sizeChanged)
        {
            // Both sizes stay 0 only on paths that return before the bitmap is built.
            int changedWidth = 0;
            int changedHeight = 0;

            int origWidth = image.Width;
            int origHeight = image.Height;
            
            // A zero limit is unbounded, so only a positive limit that is exceeded enters the
            // resize branch; the zero checks below then treat that limit as unbounded.
            if ((maxHeight > 0 && origHeight > maxHeight) || (maxWidth > 0 && origWidth > maxWidth))
                sizeChanged = true;
            else
            {
                sizeChanged = false;
                return image;
            }
            
            if (maxWidth == 0)
            {
                if (maxHeight == 0) //Если нет ограничений
                    return image;
                // Height is pinned to maxHeight and width keeps the aspect ratio, e.g. 800x600
                // with maxHeight 300 gives 400x300.
                changedWidth = Convert.ToInt32(maxHeight * (double)origWidth / origHeight);
                changedHeight = maxHeight;
            }
            else if (maxHeight == 0)
            {
                changedWidth = maxWidth;
                // Width is pinned to maxWidth and height keeps the aspect ratio, e.g. 800x600 with
                // maxWidth 400 gives 400x300.
                changedHeight = Convert.ToInt32(maxWidth * (double)origHeight / origWidth);
            }
            else
            {
                // изображение должно быть сокращено по ширине
                if ((double)origWidth / maxWidth > (double)origHeight / maxHeight)
                {
                    changedWidth = maxWidth;
                    changedHeight = Convert.ToInt32(origHeight * ((double)maxWidth / origWidth));//Вычисляем на сколько сократить высоту

                    // Guards against rounding pushing the derived side past its limit.
                    if (changedHeight > maxHeight)
                    {
                        changedWidth = Convert.ToInt32(maxWidth * ((double)maxHeight / changedHeight));
                        changedHeight = maxHeight;
                    }
                }
                // изображение должно быть сокращено по высоте
                else
                {
                    changedWidth = Convert.ToInt32(origWidth * ((double)maxHeight / origHeight));
                    changedHeight = maxHeight;

                    if (changedWidth > maxWidth)
                    {
                        changedWidth = maxWidth;
                        changedHeight = Convert.ToInt32(maxHeight * ((double)maxWidth / changedWidth));
                    }
                }
            }

            Bitmap dest = new Bitmap(changedWidth, changedHeight);
            // The result is always tagged 72 DPI, whatever the source resolution.
            dest.SetResolution(72, 72);
            Graphics graph = Graphics.FromImage(dest);
            graph.SmoothingMode = SmoothingMode.HighQuality;
            graph.CompositingQuality = CompositingQuality.HighQuality;
            graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
            //The default background is transparent. Replace this with a white background to eliminate artificats when 8-bit color resolution is used
            SolidBrush brush = new System.Drawing.SolidBrush(Color.White);
            graph.FillRectangle(brush, 0, 0, dest.Width, dest.Height);
            // Stretches the whole source onto the destination; the proportions come only from the
            // sizes computed above.
            graph.DrawImage(image, 0, 0, dest.Width, dest.Height);
            return dest;
        }

        /// <summary>
        /// Возвращает изображение, размер которого именно указанные параметры. Если изображение меньше по размеру указанного, оно возвращается без изменений.
        /// При этом производится обрезка изображения.
        /// </summary>
        /// <param name="image">Изображение, которое нужно изменить</param>
        /// <param name="width">Ширина результирующего изображения в пикселах (0 - без ограничения)</param>
        /// <param name="height">Высота результирующего изображения в пикселах (0 - без ограничения)</param>
        /// <param name="smallerSize">Определяет необходимо ли было изменять размер изображения</param>
        public static Image GetRegion(Image image, int width, int height, out bool smallerSize)
        {
            int origWidth = image.Width;
            int origHeight = image.Height;
            
            // A source smaller than the requested region on either side is returned as is, so
            // callers must check smallerSize before assuming the exact size.
            if (origHeight < height || origWidth < width)
            {
                smallerSize = true;
                return image;
            }
            else
                smallerSize = false;

            // Centres the crop; the integer division drops odd pixels, e.g. width 101 cropped to
            // 50 gives fromX 25.
            int fromX = Convert.ToInt32((origWidth - width) / 2);
            int fromY = Convert.ToInt32((origHeight - height) / 2);

            Bitmap dest = new Bitmap(width, height);
            dest.SetResolution(72, 72);
            Graphics graph = Graphics.FromImage(dest);
            graph.SmoothingMode = SmoothingMode.HighQuality;
            graph.CompositingQuality = CompositingQuality.HighQuality;
            graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // Copies pixel for pixel with no scaling, since source and destination rectangles have
            // the same size.
            graph.DrawImage(image, new Rectangle(0, 0, width, height), new Rectangle(fromX, fromY, width, height), GraphicsUnit.Pixel);
            return dest;
        }

        /// <summary>
        /// Crops the xl by yl rectangle at (x, y) and scales it to toWidth by toHeight. It returns
        /// null when the rectangle runs past the right or bottom edge.
        /// </summary>
        public static Image GetRegion2(Image image, int x, int y, int xl, int yl, int toWidth, int toHeight)
        {
            if (x + xl > image.Width || y + yl > image.Height)
                return null;

            Bitmap dest = new Bitmap(toWidth, toHeight);
            dest.SetResolution(72, 72);
            Graphics graph = Graphics.FromImage(dest);
            graph.SmoothingMode = SmoothingMode.HighQuality;
            graph.CompositingQuality = CompositingQuality.HighQuality;
            graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graph.DrawImage(image, new Rectangle(0, 0, toWidth, toHeight), new Rectangle(x, y, xl, yl), GraphicsUnit.Pixel);
            return dest;
        }
    }
}
