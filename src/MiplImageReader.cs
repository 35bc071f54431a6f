/*
 * Opens image files through the engine's shared image reader and turns engine pixel blocks into
 * frozen WPF bitmaps. Every MiplImageReader overload ends in the five-argument OpenImage. It fills
 * a native shared-pointer slot, hands the slot to a MiplImage or deletes it, and wraps the outcome
 * in an IResult from the injected factory. ConvertImageHelper builds BitmapSource objects from raw
 * RGB byte buffers or RGBA float buffers. Cancellation uses the same numeric id that was given to
 * OpenImage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common.ImageProcessing.Primitives;

namespace CyraTo
{
  /// <summary>
  /// Outcome of one open: the engine's code, plus the image when that code is IR_OK; otherwise
  /// Image stays null.
  /// </summary>
  public class MiplImageLoadResult
  {
    private MiplReaderErrorCode loadResult;

    private IMiplImage image;

    public MiplReaderErrorCode LoadResult
    {
      get { return this.loadResult; }
      set { this.loadResult = value; }
    }

    public IMiplImage Image
    {
      get { return this.image; }
      set { this.image = value; }
    }
  }

  public partial class MiplImageReader : IImageReader, IDisposable
  {
    private IResultFactory _factory;

    private IConvertImageHelper _helper;

    /// <summary>
    /// The factory makes every IResult returned here, and both the factory and the helper are
    /// passed on to each MiplImage created.
    /// </summary>
    public MiplImageReader(IResultFactory factory, IConvertImageHelper helper)
    {
      _factory = factory;
      _helper = helper;
    }

    public virtual IResult<MiplImageLoadResult> OpenImage(string fileName, IntSize sizeResult, long id)
    {
      // Defaults to NEW_RAW_READ | APPLY_RAW_DEVELOP and an empty profile name.
      return OpenImage(fileName, sizeResult, ImageOpenFlagWrapper.NEW_RAW_READ | ImageOpenFlagWrapper.APPLY_RAW_DEVELOP, id, "");
    }

    public virtual IResult<MiplImageLoadResult> OpenImage(string fileName, long id)
    {
      return OpenImage(fileName, ImageOpenFlagWrapper.NEW_RAW_READ | ImageOpenFlagWrapper.APPLY_RAW_DEVELOP, id);
    }

    public virtual IResult<MiplImageLoadResult> OpenImage(string fileName, ImageOpenFlagWrapper flags, long id)
    {
      // Passes a default-constructed IntSize and an empty profile name.
      return OpenImage(fileName, new IntSize(), flags, id, "");
    }

    /// <summary>
    /// An empty size opens the image whole; any other size has the image fitted inside it, aspect
    /// kept. The image is null unless the engine answers IR_OK.
    /// </summary>
    public virtual unsafe IResult<MiplImageLoadResult> OpenImage(string fileName, IntSize sizeResult, ImageOpenFlagWrapper flags, long id, string profile)
    {
      var loadResult = new MiplImageLoadResult();
      // Slot the engine fills with the opened image. It passes to ImageNativeHandle on IR_OK and
      // is deleted below otherwise.
      var image = (std.ImageSharedPtr*)Module1.@new(16uL);
      Layout.SizeInt size;
      char* path;
      char* profileName;
      using (new msclr.interop.UnicodeStringMarshaler(&path, fileName))
      using (new msclr.interop.UnicodeStringMarshaler(&profileName, profile))
      {
        // The id is truncated to int, as in CancelLoad.
        loadResult.LoadResult = Module1.OpenImage(Module1.GetImageReader(), image, path, Module1.ToNative(&size, sizeResult), (int)flags, (int)id, profileName);
      }
      if (loadResult.LoadResult == MiplReaderErrorCode.IR_OK)
      {
        loadResult.Image = new MiplImage(new ImageNativeHandle(image), _factory, _helper);
      }
      else
      {
        Module1.DeleteImage(image, 1u);
      }
      GC.KeepAlive(this);
      // The result is set on both paths, so callers detect failure through LoadResult rather than
      // through an empty IResult.
      return _factory.CreateResult<MiplImageLoadResult>().SetResult(loadResult);
    }

    public virtual unsafe IResult<IImageReader> CancelLoad(long id)
    {
      // Uses the same shared reader from GetImageReader, so id has to match the one given to
      // OpenImage after the same int truncation.
      Module1.CancelImageLoad(Module1.GetImageReader(), (int)id);
      GC.KeepAlive(this);
      return _factory.CreateResult<IImageReader>().SetResult(this);
    }

    public virtual unsafe IResult<IImageReader> CancelAllTasks()
    {
      Module1.CancelAllImageLoads(Module1.GetImageReader());
      GC.KeepAlive(this);
      return _factory.CreateResult<IImageReader>().SetResult(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Only drops the references; the factory and helper are not disposed here.
        _factory = null;
        _helper = null;
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  public class ConvertImageHelper : IConvertImageHelper, IDisposable
  {
    private IResultFactory _factory;

    private readonly double _defaultDPI = 96.0;

    public ConvertImageHelper(IResultFactory factory)
    {
      _factory = factory;
    }

    private void ReleaseFactory()
    {
      _factory = null;
    }

    public virtual unsafe IResult<BitmapSource> ConvertImage(Layout.ByteBlock* data, int width, int height, int dpiX, int dpiY)
    {
      var result = _factory.CreateResult<BitmapSource>();
      BitmapSource bitmap = null;
      // A null block gives an IResult that holds a null bitmap rather than an error.
      if (data != null)
      {
        // Rgb24 uses 3 bytes per pixel with rows packed, so a 1000×500 image has a stride of 3000
        // and a buffer of 1,500,000 bytes. The products are computed in long before the cast to
        // int.
        var bufferSize = (int)(width * height * 3L);
        var stride = (int)(width * 3L);
        bitmap = BitmapSource.Create(width, height, dpiX, dpiY, PixelFormats.Rgb24, null, new IntPtr(data), bufferSize, stride);
        if (bitmap.CanFreeze)
        {
          // A frozen bitmap is read-only and can be used from threads other than the one that
          // created it.
          bitmap.Freeze();
        }
      }
      return result.SetResult(bitmap);
    }

    public virtual unsafe IResult<BitmapSource> ConvertImageFloat(Layout.FloatBlock* data, int width, int height, int dpiX, int dpiY)
    {
      var result = _factory.CreateResult<BitmapSource>();
      WriteableBitmap bitmap = null;
      if (data != null)
      {
        bitmap = new WriteableBitmap(width, height, dpiX, dpiY, PixelFormats.Rgba128Float, null);
        var rect = new Int32Rect(0, 0, width, height);
        // Rgba128Float stores four 4-byte floats per pixel, so a row 100 pixels wide is 1600
        // bytes. WritePixels copies the block into the bitmap.
        var bufferSize = (int)(width * height * 16L);
        var stride = (int)(width * 16L);
        bitmap.WritePixels(rect, new IntPtr(data), bufferSize, stride);
        if (bitmap.CanFreeze)
        {
          bitmap.Freeze();
        }
      }
      return result.SetResult(bitmap);
    }

    private static IResult<BitmapFrame> ConvertBitmapSourceToFrame(IResultFactory factory, IResult<BitmapSource> bitmap, ColorContext colorContext)
    {
      var result = factory.CreateResult<BitmapFrame>();
      // A missing bitmap returns the factory's fresh result with nothing set.
      if (bitmap == null || bitmap.GetData() == null)
      {
        return result;
      }

      // BitmapFrame.Create takes a collection of color contexts, so the single context goes into a
      // list, which stays empty when none is given.
      var colorContexts = new List<ColorContext>();
      if (colorContext != null)
      {
        colorContexts.Add(colorContext);
      }

      var frame = BitmapFrame.Create(bitmap.GetData(), null, null, new ReadOnlyCollection<ColorContext>(colorContexts));
      if (frame.CanFreeze)
      {
        frame.Freeze();
      }
      return result.SetResult(frame);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        ReleaseFactory();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private unsafe delegate float GetPixelValue(float* maskData, Layout.SizeInt maskSize, int h, int w);
  }
}
