using System;

namespace CyraTo
{
  /// <summary>
  /// Plain settings bag with no validation; ranges noted on the fields are not enforced here.
  /// </summary>
  public class MiplExportParameters
  {
    ///Имя файла
    public string FileName;
    ///Первоначальное имя файла
    public string OriginalFileName;
    /// профиль
    public ColorProfileEnum Profile;
    /// Расширение
    public ExportFileTypeEnum Ext;
    /// Глубина цвета
    public int ColorDepth;
    /// Качество. От 0.0 до 100.0
    public double Quality;
    /// Разрешение
    public int Resolution;
    /// Единицы разрешения
    public ResolutionUnitsEnum ResolutionUnits;
    /// Тип компрессии
    public ExportCompressionTypeEnum Compression;
    // Режим работы плагина в фотошопе
    public bool IsPluginMode;
    // Угол трансфромации в градусах положительный для поворота против часовой д.с.
    public float RotateAngle;
    // Отразить изображения горизонтально
    public bool FlipHorizontal;
    // Отразить изображение вертикально
    public bool FlipVertical;
  }

  /// <summary>
  /// Each field is null when the tag is absent; the summaries give the matching tag names.
  /// </summary>
  public class BatchExifData
  {
    /// <summary>
    /// "ExifApertureValue"
    /// </summary>
    public double? ApertureValue;
    /// <summary>
    /// "ExifFNumber"
    /// </summary>
    public double? FNumber;
    /// <summary>
    /// "ExifExposureProgram"
    /// </summary>
    public int? ExposureProgram;
    /// <summary>
    /// "ExifFocalLength"
    /// </summary>
    public double? FocalLength;
    /// <summary>
    /// "ExifShutterSpeedValue"
    /// </summary>
    public double? ShutterSpeedValue;
    /// <summary>
    /// "ExifExposureBiasValue"
    /// </summary>
    public double? ExposureBiasValue;
    /// <summary>
    /// "ExifISOSpeedRatings"
    /// </summary>
    public int? ISOSpeedRatings;
    /// <summary>
    /// "ExifExposureTime"
    /// </summary>
    public double? ExposureTime;
    /// <summary>
    /// "ExifOrientation"
    /// </summary>
    public int? Orientation;
    /// <summary>
    /// "ExifDateTimeOriginal"
    /// </summary>
    public DateTime? DateTimeOriginal;
    /// <summary>
    /// "ExifTimestamp"
    /// </summary>
    public DateTime? Timestamp;
  } // class

  /// <summary>
  /// Reports whether a mask is empty, along with an empty-part measure.
  /// </summary>
  public class MiplMaskEmptyParameters
  {
    public bool IsMaskEmpty;
    public float MaskEmptyPart;
  }
} // namespace
