/*
 * Holds an image histogram handle and two histogram-colour handles, one of them for curves, and
 * disposes all three together.
 */
using System;

namespace CyraTo
{
   public class MiplImageHistogram : IDisposable
   {
      private readonly ImageHistogramHandle _imageHistogram;
      private readonly HistogramColorsHandle _histogramColors;
      private readonly HistogramColorsHandle _curvesColors;

      IConvertImageHelper _convertHelper;

      IResultFactory _factory;

      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            // Curves colours go first and the image histogram last; nested finally blocks still
            // dispose the rest if one throws.
            try
            {
               _curvesColors.Dispose();
            }
            finally
            {
               try
               {
                  _histogramColors.Dispose();
               }
               finally
               {
                  _imageHistogram.Dispose();
               }
            }
         }
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
