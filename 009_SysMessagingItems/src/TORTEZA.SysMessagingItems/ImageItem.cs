/*
 * Reads image metadata through System.Drawing and turns it into text properties on a document
 * item. The GetImageItem overloads load an Image from a file path, a byte array or an existing
 * Image and pass it to GetImageMetaData. They return a new ImageItem and do not fill the instance
 * they are called on. GetImageMetaData walks img.PropertyItems and sends each tag, by its type
 * code, to a setter for ASCII, Int16, Int32/SLONG, Rational/SRational or Undefined data; one Byte
 * tag is handled inline. Each setter switches on the tag id and stores either a formatted number
 * or a label from one of many small lookup helpers, which mostly return the input unchanged when a
 * code has no label. Every step catches its own exceptions and logs them through m_objLogFile, so
 * a bad tag or file gives a null or partial value rather than an exception.
 */
namespace TORTEZA.SysMessagingItems
{
    using System;
    using System.IO;
    using System.Text;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;

    using Logger;
    /// <summary>
    /// Defines Image Item Class
    /// </summary>
    public class ImageItem : GenericDocumentItem
    {
        /// <summary>
        /// Logger used by every catch block in the class. The constructor creates it, so each
        /// ImageItem has its own, including the fresh items GetImageMetaData builds. A catch block
        /// running before the constructor finishes would find it null.
        /// </summary>
        private ExceptionLogger m_objLogFile;

        private string m_FocalPlaneYResolution;

        private string m_ISOSpeedRatings;


        private string m_FocalPlaneXResolution;


        private string m_FocalPlaneResolutionUnit;


        /// <summary>
        /// Filled from ASCII tag 306. SetAsciiPropertyValue also copies the same text into the
        /// inherited Created value.
        /// </summary>
        private string m_DateTime;


        /// <summary>
        /// Holds the label GetCompression returns for Int16 tag 259, or the bare number as text
        /// when the code has no label.
        /// </summary>
        private string m_Compression;


        private string m_ExposureProgram;


        private string m_FileSource;


        /// <summary>
        /// Backing field of the FlashStatus property. It is filled from Int16 tag 37385 through
        /// GetFlashStatus, which matches on padded hex.
        /// </summary>
        private string m_Flash;


        private string m_Artist;


        private string m_BitsPerSample;


        private string m_Copyright;


        private string m_CameraMake;


        private string m_CameraModel;


        private string m_Aperture;


        /// <summary>
        /// Holds the signed numerator and denominator of tag 37379 as unreduced text, for example
        /// "-150 / 100", without dividing.
        /// </summary>
        private string m_Brightness;


        /// <summary>
        /// Two tags write this field: Int32 tag 50970 through GetColorSpace and Int16 tag 40961
        /// through GetColorSpaceString. When both are present, the one that comes later in
        /// PropertyItems sets the final text.
        /// </summary>
        private string m_ColorSpace;


        private string m_CompressedBitsPerPixel;


        private string m_ComponentConfiguration;


        private string m_DateTimeDigitized;


        private string m_SubSecTimeDigitized;


        private string m_DateTimeOriginal;


        private string m_SubSecTimeOriginal;


        private string m_SubSecTime;


        private string m_ExposureBiasValue;


        private string m_ExposureTime;


        /// <summary>
        /// Backing field of FlashEnergy. It holds the quotient of rational tag 41483 as computed by
        /// GetBeamCandlePowerSeconds.
        /// </summary>
        private string m_FlashEngery;


        private string m_FocalLength;


        private string m_FlashpixVersion;


        private string m_LightSource;


        /// <summary>
        /// Holds only the byte count of Undefined tag 37500, for example "EXIF UNDEFINED (512)".
        /// The note's contents are never kept.
        /// </summary>
        private string m_MakerNote;


        private string m_MaxApertureValue;


        private string m_MeteringMode;


        private string m_RelatedSoundFile;


        private string m_SceneType;


        private string m_SensingMethod;


        private string m_ShutterSpeedValue;


        private string m_SpectralSensitivity;


        /// <summary>
        /// Two tags write this field: rational tag 37382 as a quotient and Int16 tag 41996 as a
        /// range label through GetSubjectDistanceRange. The one read later in PropertyItems decides
        /// the stored text.
        /// </summary>
        private string m_SubjectDistance;


        private string m_SubjectLocation;


        private string m_UserComment;


        /// <summary>
        /// Raw bytes of Undefined tag 36864, decoded as text with Encoding.Default and not
        /// validated.
        /// </summary>
        private string m_ExifVersion;


        private string m_ExtraSamples;


        private string m_FillOrder;


        private string m_GPSAltitude;


        private string m_GPSAltitudeRef;


        private string m_GPSDestBearing;


        private string m_GPSDestBearingRef;


        private string m_GPSDestDistance;


        private string m_GPSDestDistanceRef;


        private string m_GPSDestLatitude;


        private string m_GPSDestLatitudeRef;


        private string m_GPSDestLongitude;


        private string m_GPSDestLongitudeRef;


        private string m_GPSDOP;


        private string m_GPSMeasureMode;


        private string m_GPSStatus;


        private string m_GPSTimeStamp;


        private string m_GPSImgDirection;


        private string m_GPSImgDirectionRef;


        /// <summary>
        /// Degrees-minutes-seconds text that GetGPSLatitude builds from tag 2, for example "40° 26'
        /// 46.5". The hemisphere letter is stored separately in m_GPSLatitudeRef.
        /// </summary>
        private string m_GpsLatitude;


        private string m_GPSLatitudeRef;


        private string m_GPSLongitude;


        private string m_GpsLongitudeRef;


        private string m_GPSMapDatum;


        private string m_GPSSpeed;


        private string m_GPSSpeedRef;


        private string m_GPSTrack;


        private string m_GPSTrackRef;


        /// <summary>
        /// Holds the first four bytes of Undefined tag 0, each as a hex digit string inside
        /// parentheses, as built by GetGPSVersion.
        /// </summary>
        private string m_GPSVersion;


        private string m_GrayResponseUnit;


        private string m_GPSDifferential;


        private string m_GPSDateStamp;


        private string m_HalftoneHints;


        private string m_HostComputer;


        private string m_ImageDescription;


        private string m_InkNames;


        /// <summary>
        /// Backing field of the Inkset property (lower-case s). It is filled from Int16 tag 332
        /// through GetInkSet.
        /// </summary>
        private string m_InkSet;


        private string m_JPEGProc;


        private string m_JPEGRestartInterval;


        /// <summary>
        /// Holds the label for Int32 tag 254 from GetNewSubFileType, or the decimal value as text
        /// when no label matches.
        /// </summary>
        private string m_NewSubfileType;


        private string m_NumberOfInks;


        private string m_Orientation;


        private string m_PhotometricInterp;


        private string m_PlanarConfig;


        private string m_Predictor;


        private string m_ResolutionUnit;


        private string m_RowsPerStrip;


        private string m_SampleFormat;


        private string m_SamplesPerPixel;


        private string m_SMaxSampleValue;


        private string m_SMinSampleValue;


        private string m_SoftwareUsed;


        private string m_StripBytesCount;


        private string m_StripOffsets;


        private string m_SceneCaptureType;


        private string m_Sharpness;


        private string m_T4Option;


        private string m_T6Option;


        private string m_TargetPrinter;


        private string m_ThreshHolding;


        private string m_TileByteCounts;


        private string m_TileLength;


        private string m_TileOffset;


        private string m_TileWidth;


        private string m_TransferRange;


        private string m_YCbCrPositioning;


        /// <summary>
        /// Backing field of ComponentsConfiguration. It holds a comma list of component names
        /// decoded from Undefined tag 37121.
        /// </summary>
        private string m_ComponentsConfiguration;


        private string m_CustomRendered;


        private string m_WhiteBalance;


        private string m_GainControl;


        private string m_Contrast;


        private string m_Saturation;


        private string m_FNumber;


        private string m_Interop;


        /// <summary>
        /// Holds the first Int32 of tag 34665 as decimal text. The class never reads any data at
        /// that value; it is only kept for display.
        /// </summary>
        private string m_IFD;


        private string m_PixelXDimension;


        private string m_ExposureIndex;


        private string m_PixelYDimension;


        /// <summary>
        /// Cell and image sizes are ints, unlike the string fields. The constructor sets them to
        /// -1, and they stay -1 when no matching tag was read.
        /// </summary>
        private Int32 m_CellHeight;


        private Int32 m_CellWidth;


        /// <summary>
        /// Filled from Int32 tag 257, width from tag 256, both through Convert.ToInt16. A value
        /// above 32767 throws OverflowException, which is logged, and the field keeps -1.
        /// </summary>
        private Int32 m_ImageHeight;


        private Int32 m_ImageWidth;


        /// <summary>
        /// Holds the first Int32 of tag 34853 as decimal text. Nothing at that value is read by
        /// this class.
        /// </summary>
        private string m_GpsIFD;

        /// <summary>
        /// Property of Artist
        /// </summary>
        public string Artist
        {
            // Every accessor carries NoInlining, so the JIT keeps each get and set as its own call
            // frame. Setters are internal, so only code in this assembly fills the values, mostly
            // the tag handlers below working on a fresh item.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Artist; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Artist = value; }
        }

        /// <summary>
        /// Property of Contrast
        /// </summary>
        public string Contrast
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Contrast; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Contrast = value; }
        }

        /// <summary>
        /// Property of BitsPerSample
        /// </summary>
        public string BitsPerSample
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_BitsPerSample; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_BitsPerSample = value; }
        }
        /// <summary>
        /// Property of CellHeight
        /// </summary>
        public int CellHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CellHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CellHeight = value; }
        }
        /// <summary>
        /// Property of CellWidth
        /// </summary>
        public int CellWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CellWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CellWidth = value; }
        }

        /// <summary>
        /// Property of CustomRendered
        /// </summary>
        public string CustomRendered
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CustomRendered; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CustomRendered = value; }
        }    
       
        /// <summary>
        /// Property of Compression
        /// </summary>
        public string Compression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Compression; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Compression = value; }
        }  

        /// <summary>
        /// Property of Saturation
        /// </summary>
        public string Saturation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Saturation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Saturation = value; }
        }

        /// <summary>
        /// Property of FNumber
        /// </summary>
        public string FNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FNumber; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FNumber = value; }
        }

        /// <summary>
        /// Property of Copyright
        /// </summary>
        public string Copyright
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Copyright; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Copyright = value; }
        }
        /// <summary>
        /// Property of DateTime
        /// </summary>
        public string DateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DateTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_DateTime = value; }
        }

        /// <summary>
        /// Property of CameraMake
        /// </summary>
        public string CameraMake
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CameraMake; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CameraMake = value; }
        }
        /// <summary>
        /// Property of CameraModel
        /// </summary>
        public string CameraModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CameraModel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CameraModel = value; }
        }
        /// <summary>
        /// Property of WhiteBalance
        /// </summary>
        public string WhiteBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_WhiteBalance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_WhiteBalance = value; }
        }
        /// <summary>
        /// Property of Aperture
        /// </summary>
        public string Aperture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Aperture; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Aperture = value; }
        }
        /// <summary>
        /// Property of Brightness
        /// </summary>
        public string Brightness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Brightness; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Brightness = value; }
        }
        /// <summary>
        /// Property of ColorSpace
        /// </summary>
        public string ColorSpace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ColorSpace; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ColorSpace = value; }
        }
        /// <summary>
        /// Property of CompressedBitsPerPixel
        /// </summary>
        public string CompressedBitsPerPixel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CompressedBitsPerPixel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CompressedBitsPerPixel = value; }
        }
        /// <summary>
        /// Property of ComponentsConfiguration
        /// </summary>
        public string ComponentsConfiguration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ComponentsConfiguration; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ComponentsConfiguration = value; }
        }
        /// <summary>
        /// Property of DateTimeDigitized
        /// </summary>
        public string DateTimeDigitized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DateTimeDigitized; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_DateTimeDigitized = value; }
        }
        /// <summary>
        /// Property of SubSecTimeDigitized
        /// </summary>
        public string SubSecTimeDigitized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SubSecTimeDigitized; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SubSecTimeDigitized = value; }
        }
        /// <summary>
        /// Property of DateTimeOriginal
        /// </summary>
        public string DateTimeOriginal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DateTimeOriginal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_DateTimeOriginal = value; }
        }
        /// <summary>
        /// Property of SubSecTimeOriginal
        /// </summary>
        public string SubSecTimeOriginal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SubSecTimeOriginal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SubSecTimeOriginal = value; }
        }
        /// <summary>
        /// Property of SubSecTime
        /// </summary>
        public string SubSecTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SubSecTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SubSecTime = value; }
        }
        /// <summary>
        /// Property of ExposureBiasValue
        /// </summary>
        public string ExposureBiasValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExposureBiasValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ExposureBiasValue = value; }
        }
        /// <summary>
        /// Property of ExposureIndex
        /// </summary>
        public string ExposureIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExposureIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ExposureIndex = value; }
        }
        /// <summary>
        /// Property of ExposureProgram
        /// </summary>
        public string ExposureProgram
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExposureProgram; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ExposureProgram = value; }
        }
        /// <summary>
        /// Property of ExposureTime
        /// </summary>
        public string ExposureTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExposureTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ExposureTime = value; }
        }
        /// <summary>
        /// Property of FileSource
        /// </summary>
        public string FileSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FileSource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FileSource = value; }
        }
        /// <summary>
        /// Property of GainControl
        /// </summary>
        public string GainControl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GainControl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GainControl = value; }
        }
        /// <summary>
        /// Property of FlashStatus
        /// </summary>
        public string FlashStatus
        {
            // Reads m_Flash under a different public name. The value is the text GetFlashStatus
            // produced from tag 37385.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Flash; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Flash = value; }
        }
        /// <summary>
        /// Property of FlashEnergy
        /// </summary>
        public string FlashEnergy
        {
            // Reads m_FlashEngery, which rational tag 41483 fills through
            // GetBeamCandlePowerSeconds.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FlashEngery; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FlashEngery = value; }
        }
        /// <summary>
        /// Property of FocalLength
        /// </summary>
        public string FocalLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FocalLength; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FocalLength = value; }
        }
        /// <summary>
        /// Property of FocalPlaneResolutionUnit
        /// </summary>
        public string FocalPlaneResolutionUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FocalPlaneResolutionUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FocalPlaneResolutionUnit = value; }
        }
        /// <summary>
        /// Property of FocalPlaneXResolution
        /// </summary>
        public string FocalPlaneXResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FocalPlaneXResolution; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FocalPlaneXResolution = value; }
        }
        /// <summary>
        /// Property of FocalPlaneYResolution
        /// </summary>
        public string FocalPlaneYResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FocalPlaneYResolution; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FocalPlaneYResolution = value; }
        }
        /// <summary>
        /// Property of FlashpixVersion
        /// </summary>
        public string FlashpixVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FlashpixVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FlashpixVersion = value; }
        }
        /// <summary>
        /// Property of IFD
        /// </summary>
        public string IFD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_IFD; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_IFD = value; }
        }
        /// <summary>
        /// Property of Interop
        /// </summary>
        public string Interop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Interop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Interop = value; }
        }
        /// <summary>
        /// Property of ISOSpeedRatings
        /// </summary>
        public string ISOSpeedRatings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ISOSpeedRatings; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ISOSpeedRatings = value; }
        }
        /// <summary>
        /// Property of LightSource
        /// </summary>
        public string LightSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_LightSource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_LightSource = value; }
        }
        /// <summary>
        /// Property of MakerNote
        /// </summary>
        public string MakerNote
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_MakerNote; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_MakerNote = value; }
        }
        /// <summary>
        /// Property of MaxApertureValue
        /// </summary>
        public string MaxApertureValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_MaxApertureValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_MaxApertureValue = value; }
        }
        /// <summary>
        /// Property of MeteringMode
        /// </summary>
        public string MeteringMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_MeteringMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_MeteringMode = value; }
        }
        /// <summary>
        /// Property of PixelXDimension
        /// </summary>
        public string PixelXDimension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_PixelXDimension; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_PixelXDimension = value; }
        }
        /// <summary>
        /// Property of PixelYDimension
        /// </summary>
        public string PixelYDimension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_PixelYDimension; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_PixelYDimension = value; }
        }
        /// <summary>
        /// Property of RelatedSoundFile
        /// </summary>
        public string RelatedSoundFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_RelatedSoundFile; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_RelatedSoundFile = value; }
        }
        /// <summary>
        /// Property of SceneType
        /// </summary>
        public string SceneType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SceneType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SceneType = value; }
        }
        /// <summary>
        /// Property of SensingMethod
        /// </summary>
        public string SensingMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SensingMethod; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SensingMethod = value; }
        }
        /// <summary>
        /// Property of ShutterSpeedValue
        /// </summary>
        public string ShutterSpeedValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ShutterSpeedValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ShutterSpeedValue = value; }
        }
        /// <summary>
        /// Property of SpectralSensitivity
        /// </summary>
        public string SpectralSensitivity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SpectralSensitivity; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SpectralSensitivity = value; }
        }
        /// <summary>
        /// Property of SubjectDistance
        /// </summary>
        public string SubjectDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SubjectDistance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SubjectDistance = value; }
        }
        /// <summary>
        /// Property of SubjectLocation
        /// </summary>
        public string SubjectLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SubjectLocation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SubjectLocation = value; }
        }
        /// <summary>
        /// Property of UserComment
        /// </summary>
        public string UserComment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_UserComment; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_UserComment = value; }
        }
        /// <summary>
        /// Property of ExifVersion
        /// </summary>
        public string ExifVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExifVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ExifVersion = value; }
        }
        /// <summary>
        /// Property of ExtraSamples
        /// </summary>
        public string ExtraSamples
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExtraSamples; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ExtraSamples = value; }
        }
        /// <summary>
        /// Property of FillOrder
        /// </summary>
        public string FillOrder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FillOrder; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_FillOrder = value; }
        }
        /// <summary>
        /// Property of GPSAltitude
        /// </summary>
        public string GPSAltitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSAltitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSAltitude = value; }
        }

        /// <summary>
        /// Property of GPSAltitudeRef
        /// </summary>
        public string GPSAltitudeRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSAltitudeRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSAltitudeRef = value; }
        }
        /// <summary>
        /// Property of GPSDestBearing
        /// </summary>
        public string GPSDestBearing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestBearing; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestBearing = value; }
        }
        /// <summary>
        /// Property of GPSDestBearingRef
        /// </summary>
        public string GPSDestBearingRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestBearingRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestBearingRef = value; }
        }
        /// <summary>
        /// Property of GPSDestDistance
        /// </summary>
        public string GPSDestDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestDistance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestDistance = value; }
        }
        /// <summary>
        /// Property of GPSDestDistanceRef
        /// </summary>
        public string GPSDestDistanceRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestDistanceRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestDistanceRef = value; }
        }
        /// <summary>
        /// Property of GPSDestLatitude
        /// </summary>
        public string GPSDestLatitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestLatitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestLatitude = value; }
        }
        /// <summary>
        /// Property of GPSDestLatitudeRef
        /// </summary>
        public string GPSDestLatitudeRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestLatitudeRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestLatitudeRef = value; }
        }
        /// <summary>
        /// Property of GPSDestLongitude
        /// </summary>
        public string GPSDestLongitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestLongitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestLongitude = value; }
        }
        /// <summary>
        /// Property of GPSDestLongitudeRef
        /// </summary>
        public string GPSDestLongitudeRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDestLongitudeRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDestLongitudeRef = value; }
        }
        /// <summary>
        /// Property of GPSDOP
        /// </summary>
        public string GPSDOP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDOP; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDOP = value; }
        }
        /// <summary>
        /// Property of GPSMeasureMode
        /// </summary>
        public string GPSMeasureMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSMeasureMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSMeasureMode = value; }
        }
        /// <summary>
        /// Property of GPSStatus
        /// </summary>
        public string GPSStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSStatus = value; }
        }
        /// <summary>
        /// Property of GPSTimeStamp
        /// </summary>
        public string GPSTimeStamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSTimeStamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSTimeStamp = value; }
        }

        /// <summary>
        /// Property of GpsIFD
        /// </summary>
        public string GpsIFD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GpsIFD; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GpsIFD = value; }
        }
        /// <summary>
        /// Property of GPSImgDirection
        /// </summary>
        public string GPSImgDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSImgDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSImgDirection = value; }
        }
        /// <summary>
        /// Property of GPSImgDirectionRef
        /// </summary>
        public string GPSImgDirectionRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSImgDirectionRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSImgDirectionRef = value; }
        }
        /// <summary>
        /// Property of GpsLatitude
        /// </summary>
        public string GpsLatitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GpsLatitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GpsLatitude = value; }
        }
        /// <summary>
        /// Property of GPSLatitudeRef
        /// </summary>
        public string GPSLatitudeRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSLatitudeRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSLatitudeRef = value; }
        }
        /// <summary>
        /// Property of GPSLongitude
        /// </summary>
        public string GPSLongitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSLongitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSLongitude = value; }
        }
        /// <summary>
        /// Property of GpsLongitudeRef
        /// </summary>
        public string GpsLongitudeRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GpsLongitudeRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GpsLongitudeRef = value; }
        }
        /// <summary>
        /// Property of GPSMapDatum
        /// </summary>
        public string GPSMapDatum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSMapDatum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSMapDatum = value; }
        }
        /// <summary>
        /// Property of GPSSpeed
        /// </summary>
        public string GPSSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSSpeed; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSSpeed = value; }
        }
        /// <summary>
        /// Property of GPSSpeedRef
        /// </summary>
        public string GPSSpeedRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSSpeedRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSSpeedRef = value; }
        }
        /// <summary>
        /// Property of GPSTrack
        /// </summary>
        public string GPSTrack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSTrack; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSTrack = value; }
        }
        /// <summary>
        /// Property of GPSTrackRef
        /// </summary>
        public string GPSTrackRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSTrackRef; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSTrackRef = value; }
        }
        /// <summary>
        /// Property of GPSVersion
        /// </summary>
        public string GPSVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSVersion = value; }
        }
        /// <summary>
        /// Property of GrayResponseUnit
        /// </summary>
        public string GrayResponseUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GrayResponseUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GrayResponseUnit = value; }
        }
        /// <summary>
        /// Property of GPSDifferential
        /// </summary>
        public string GPSDifferential
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDifferential; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDifferential = value; }
        }
        /// <summary>
        /// Property of GPSDateStamp
        /// </summary>
        public string GPSDateStamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GPSDateStamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_GPSDateStamp = value; }
        }
        /// <summary>
        /// Property of HalftoneHints
        /// </summary>
        public string HalftoneHints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_HalftoneHints; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_HalftoneHints = value; }
        }
        /// <summary>
        /// Property of HostComputer
        /// </summary>
        public string HostComputer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_HostComputer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_HostComputer = value; }
        }
        /// <summary>
        /// Property of ImageDescription
        /// </summary>
        public string ImageDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ImageDescription; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ImageDescription = value; }
        }
        /// <summary>
        /// Property of ImageHeight
        /// </summary>
        public int ImageHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ImageHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ImageHeight = value; }
        }
        /// <summary>
        /// Property of ImageWidth
        /// </summary>
        public int ImageWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ImageWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ImageWidth = value; }
        }

        /// <summary>
        /// Property of InkNames
        /// </summary>
        public string InkNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_InkNames; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_InkNames = value; }
        }
        /// <summary>
        /// Property of Inkset
        /// </summary>
        public string Inkset
        {
            // Reads m_InkSet. Clone copies this property using the same lower-case spelling.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_InkSet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_InkSet = value; }
        }
        /// <summary>
        /// Property of JPEGProc
        /// </summary>
        public string JPEGProc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_JPEGProc; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_JPEGProc = value; }
        }
        /// <summary>
        /// Property of JPEGRestartInterval
        /// </summary>
        public string JPEGRestartInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_JPEGRestartInterval; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_JPEGRestartInterval = value; }
        }
        /// <summary>
        /// Property of NewSubfileType
        /// </summary>
        public string NewSubfileType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_NewSubfileType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_NewSubfileType = value; }
        }
        /// <summary>
        /// Property of NumberOfInks
        /// </summary>
        public string NumberOfInks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_NumberOfInks; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_NumberOfInks = value; }
        }
        /// <summary>
        /// Property of Orientation
        /// </summary>
        public string Orientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Orientation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Orientation = value; }
        }
        /// <summary>
        /// Property of PhotometricInterp
        /// </summary>
        public string PhotometricInterp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_PhotometricInterp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_PhotometricInterp = value; }
        }
        /// <summary>
        /// Property of PlanarConfig
        /// </summary>
        public string PlanarConfig
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_PlanarConfig; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_PlanarConfig = value; }
        }
        /// <summary>
        /// Property of Predictor
        /// </summary>
        public string Predictor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Predictor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Predictor = value; }
        }
        /// <summary>
        /// Property of ResolutionUnit
        /// </summary>
        public string ResolutionUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ResolutionUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ResolutionUnit = value; }
        }
        /// <summary>
        /// Property of RowsPerStrip
        /// </summary>
        public string RowsPerStrip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_RowsPerStrip; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_RowsPerStrip = value; }
        }
        /// <summary>
        /// Property of SampleFormat
        /// </summary>
        public string SampleFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SampleFormat; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SampleFormat = value; }
        }
        /// <summary>
        /// Property of SamplesPerPixel
        /// </summary>
        public string SamplesPerPixel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SamplesPerPixel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SamplesPerPixel = value; }
        }
        /// <summary>
        /// Property of SMaxSampleValue
        /// </summary>
        public string SMaxSampleValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SMaxSampleValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SMaxSampleValue = value; }
        }
        /// <summary>
        /// Property of SMinSampleValue
        /// </summary>
        public string SMinSampleValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SMinSampleValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SMinSampleValue = value; }
        }
        /// <summary>
        /// Property of SoftwareUsed
        /// </summary>
        public string SoftwareUsed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SoftwareUsed; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SoftwareUsed = value; }
        }
        /// <summary>
        /// Property of StripBytesCount
        /// </summary>
        public string StripBytesCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_StripBytesCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_StripBytesCount = value; }
        }
        /// <summary>
        /// Property of StripOffsets
        /// </summary>
        public string StripOffsets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_StripOffsets; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_StripOffsets = value; }
        }
        /// <summary>
        /// Property of SceneCaptureType
        /// </summary>
        public string SceneCaptureType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SceneCaptureType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_SceneCaptureType = value; }
        }
        /// <summary>
        /// Property of Sharpness
        /// </summary>
        public string Sharpness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Sharpness; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_Sharpness = value; }
        }
        /// <summary>
        /// Property of T4Option
        /// </summary>
        public string T4Option
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_T4Option; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_T4Option = value; }
        }
        /// <summary>
        /// Property of T6Option
        /// </summary>
        public string T6Option
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_T6Option; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_T6Option = value; }
        }
        /// <summary>
        /// Property of TargetPrinter
        /// </summary>
        public string TargetPrinter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TargetPrinter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_TargetPrinter = value; }
        }

        /// <summary>
        /// Property of ThreshHolding
        /// </summary>
        public string ThreshHolding
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ThreshHolding; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_ThreshHolding = value; }
        }
        /// <summary>
        /// Property of TileByteCounts
        /// </summary>
        public string TileByteCounts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TileByteCounts; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_TileByteCounts = value; }
        }
        /// <summary>
        /// Property of TileLength
        /// </summary>
        public string TileLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TileLength; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_TileLength = value; }
        }
        /// <summary>
        /// Property of TileOffset
        /// </summary>
        public string TileOffset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TileOffset; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_TileOffset = value; }
        }
        /// <summary>
        /// Property of TileWidth
        /// </summary>
        public string TileWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TileWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_TileWidth = value; }
        }
        /// <summary>
        /// Property of TransferRange
        /// </summary>
        public string TransferRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TransferRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_TransferRange = value; }
        }
        /// <summary>
        /// Property of YCbCrPositioning
        /// </summary>
        public string YCbCrPositioning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_YCbCrPositioning; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_YCbCrPositioning = value; }
        }
        /// <summary>
        /// Property of Clone
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Clone(object source)
        {
            // Copies the fields declared in this class from another ImageItem into this one and
            // returns whether that finished. It does not call base.Clone, so inherited document
            // fields such as Name or Size are not assigned here.
            try
            {
                // A source of another type makes this cast throw InvalidCastException; the catch
                // logs it and returns false. A null source casts to null and returns false at the
                // next line without logging.
                ImageItem objImageItem = (ImageItem)source;
                if (objImageItem == null) return false;
                // Strings are copied by reference, which gives the same result as a deep copy
                // because strings are immutable. The int sizes are copied by value.
                this.m_DateTime = objImageItem.DateTime;
                this.m_FocalPlaneResolutionUnit = objImageItem.FocalPlaneResolutionUnit;
                this.m_ISOSpeedRatings = objImageItem.ISOSpeedRatings;
                this.m_FocalPlaneXResolution = objImageItem.FocalPlaneXResolution;
                this.m_FocalPlaneYResolution = objImageItem.FocalPlaneYResolution;
                this.m_Compression = objImageItem.Compression;
                this.m_ExposureProgram = objImageItem.ExposureProgram;
                this.m_FileSource = objImageItem.FileSource;
                this.m_Flash = objImageItem.FileSource;
                this.m_Artist = objImageItem.Artist;
                this.m_BitsPerSample = objImageItem.BitsPerSample;
                this.m_Copyright = objImageItem.Copyright;
                this.m_CameraMake = objImageItem.CameraMake;
                this.m_CameraModel = objImageItem.CameraModel;
                this.m_Aperture = objImageItem.Aperture;
                this.m_Brightness = objImageItem.Brightness;
                this.m_ColorSpace = objImageItem.ColorSpace;
                this.m_CompressedBitsPerPixel = objImageItem.CompressedBitsPerPixel;
                // Both m_ComponentConfiguration here and m_ComponentsConfiguration further down
                // receive the source's ComponentsConfiguration value.
                this.m_ComponentConfiguration = objImageItem.ComponentsConfiguration;
                this.m_DateTimeDigitized = objImageItem.DateTimeDigitized;
                this.m_SubSecTimeDigitized = objImageItem.SubSecTimeDigitized;
                this.m_DateTimeOriginal = objImageItem.DateTimeOriginal;
                this.m_SubSecTimeOriginal = objImageItem.SubSecTimeOriginal;
                this.m_SubSecTime = objImageItem.SubSecTime;
                this.m_ExposureBiasValue = objImageItem.ExposureBiasValue;
                this.m_ExposureTime = objImageItem.ExposureTime;
                this.m_FlashEngery = objImageItem.FlashEnergy;
                this.m_FocalLength = objImageItem.FocalLength;
                this.m_FlashpixVersion = objImageItem.FlashpixVersion;
                this.m_LightSource = objImageItem.LightSource;
                this.m_MakerNote = objImageItem.MakerNote;
                this.m_MaxApertureValue = objImageItem.MaxApertureValue;
                this.m_MeteringMode = objImageItem.MeteringMode;
                this.m_RelatedSoundFile = objImageItem.RelatedSoundFile;
                this.m_SceneType = objImageItem.SceneType;
                this.m_SensingMethod = objImageItem.SensingMethod;
                this.m_ShutterSpeedValue = objImageItem.ShutterSpeedValue;
                this.m_SpectralSensitivity = objImageItem.SpectralSensitivity;
                this.m_SubjectDistance = objImageItem.SubjectDistance;
                this.m_SubjectLocation = objImageItem.SubjectLocation;
                this.m_UserComment = objImageItem.UserComment;
                this.m_ExifVersion = objImageItem.ExifVersion;
                this.m_ExtraSamples = objImageItem.ExtraSamples;
                this.m_FillOrder = objImageItem.FillOrder;
                this.m_GPSAltitude = objImageItem.GPSAltitude;
                this.m_GPSAltitudeRef = objImageItem.GPSAltitudeRef;
                this.m_GPSDestBearing = objImageItem.GPSDestBearing;
                this.m_GPSDestBearingRef = objImageItem.GPSDestBearingRef;
                this.m_GPSDestDistance = objImageItem.GPSDestDistance;
                this.m_GPSDestDistanceRef = objImageItem.GPSDestDistanceRef;
                this.m_GPSDestLatitude = objImageItem.GPSDestLatitude;
                this.m_GPSDestLatitudeRef = objImageItem.GPSDestLatitudeRef;
                this.m_GPSDestLongitude = objImageItem.GPSDestLongitude;
                this.m_GPSDestLongitudeRef = objImageItem.GPSDestLongitudeRef;
                this.m_GPSDOP = objImageItem.GPSDOP;
                this.m_GPSMeasureMode = objImageItem.GPSMeasureMode;
                this.m_GPSStatus = objImageItem.GPSStatus;
                this.m_GPSTimeStamp = objImageItem.GPSTimeStamp;
                this.m_GPSImgDirection = objImageItem.GPSImgDirection;
                this.m_GPSImgDirectionRef = objImageItem.GPSImgDirectionRef;
                this.m_GpsLatitude = objImageItem.GpsLatitude;
                this.m_GPSLatitudeRef = objImageItem.GPSLatitudeRef;
                this.m_GPSLongitude = objImageItem.GPSLongitude;
                this.m_GpsLongitudeRef = objImageItem.GpsLongitudeRef;
                this.m_GPSMapDatum = objImageItem.GPSMapDatum;
                this.m_GPSSpeed = objImageItem.GPSSpeed;
                this.m_GPSSpeedRef = objImageItem.GPSSpeedRef;
                this.m_GPSTrack = objImageItem.GPSTrack;
                this.m_GPSTrackRef = objImageItem.GPSTrackRef;
                this.m_GPSVersion = objImageItem.GPSVersion;
                this.m_GrayResponseUnit = objImageItem.GrayResponseUnit;
                this.m_GPSDifferential = objImageItem.GPSDifferential;
                this.m_GPSDateStamp = objImageItem.GPSDateStamp;
                this.m_HalftoneHints = objImageItem.HalftoneHints;
                this.m_HostComputer = objImageItem.HostComputer;
                this.m_ImageDescription = objImageItem.ImageDescription;
                this.m_InkNames = objImageItem.InkNames;
                this.m_InkSet = objImageItem.Inkset;
                this.m_JPEGProc = objImageItem.JPEGProc;
                this.m_JPEGRestartInterval = objImageItem.JPEGRestartInterval;
                this.m_NewSubfileType = objImageItem.NewSubfileType;
                this.m_NumberOfInks = objImageItem.NumberOfInks;
                this.m_Orientation = objImageItem.Orientation;
                this.m_PhotometricInterp = objImageItem.PhotometricInterp;
                this.m_PlanarConfig = objImageItem.PlanarConfig;
                this.m_Predictor = objImageItem.Predictor;
                this.m_ResolutionUnit = objImageItem.ResolutionUnit;
                this.m_RowsPerStrip = objImageItem.RowsPerStrip;
                this.m_SampleFormat = objImageItem.SampleFormat;
                this.m_SamplesPerPixel = objImageItem.SamplesPerPixel;
                this.m_SMaxSampleValue = objImageItem.SMaxSampleValue;
                this.m_SMinSampleValue = objImageItem.SMinSampleValue;
                this.m_SoftwareUsed = objImageItem.SoftwareUsed;
                this.m_StripBytesCount = objImageItem.StripBytesCount;
                this.m_StripOffsets = objImageItem.StripOffsets;
                this.m_SceneCaptureType = objImageItem.SceneCaptureType;
                this.m_Sharpness = objImageItem.Sharpness;
                this.m_T4Option = objImageItem.T4Option;
                this.m_T6Option = objImageItem.T6Option;
                this.m_TargetPrinter = objImageItem.TargetPrinter;
                this.m_ThreshHolding = objImageItem.ThreshHolding;
                this.m_TileByteCounts = objImageItem.TileByteCounts;
                this.m_TileLength = objImageItem.TileLength;
                this.m_TileOffset = objImageItem.TileOffset;
                this.m_TileWidth = objImageItem.TileWidth;
                this.m_TransferRange = objImageItem.TransferRange;
                this.m_YCbCrPositioning = objImageItem.YCbCrPositioning;
                this.m_ComponentsConfiguration = objImageItem.ComponentsConfiguration;
                this.m_CellHeight = objImageItem.CellHeight;
                this.m_CellWidth = objImageItem.CellWidth;
                this.m_ExposureIndex = objImageItem.ExposureIndex;
                this.m_ImageHeight = objImageItem.ImageHeight;
                this.m_ImageWidth = objImageItem.ImageWidth;
                this.m_IFD = objImageItem.IFD;
                this.m_Interop = objImageItem.Interop;
                this.m_PixelXDimension = objImageItem.PixelXDimension;
                this.m_PixelYDimension = objImageItem.PixelYDimension;
                this.m_GpsIFD = objImageItem.GpsIFD;
                this.m_CustomRendered = objImageItem.CustomRendered;
                this.m_WhiteBalance = objImageItem.WhiteBalance;
                this.m_GainControl = objImageItem.GainControl;
                // The source's private fields can be read directly because it is the same class.
                // This line and the next bypass the properties for m_Flash and m_Contrast.
                this.m_Flash = objImageItem.m_Flash;
                this.m_Contrast = objImageItem.m_Contrast;
                this.m_Saturation = objImageItem.Saturation;
                this.m_FNumber = objImageItem.FNumber;
                // True only means every assignment ran; no copied value is checked.
                return true;
            }
            catch (Exception ex)
            {
                // An exception here leaves this object partly updated, holding the fields assigned
                // before the failing line.
                m_objLogFile.LogError("ImageItem", "Clone", ex);
                return false;
            }
        }
        /// <summary>
        /// Property of GetImageItem
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageItem GetImageItem(String ImageFilePath)
        {
            // Returns a new ImageItem read from the file. It returns null when the path is null or
            // empty or when loading throws. The instance this method is called on is not changed.
            ImageItem imgItem = null;
            Image objPropImg = null;
            try
            {
                if (!String.IsNullOrEmpty(ImageFilePath))
                {
                    // new Bitmap throws for a missing file or an unsupported format; the catch
                    // logs it and null is returned. GDI+ keeps the file open while the bitmap is
                    // alive, which is why finally disposes it.
                    objPropImg = new Bitmap(ImageFilePath);
                    // GetImageMetaData first sets Size from a re-encoded copy. SetFileProperties
                    // then overwrites Size and SizeOnDisk with the length on disk, so calling them
                    // in this order is what makes the file length the value that is kept.
                    imgItem = GetImageMetaData(objPropImg);
                    imgItem.SetFileProperties(ImageFilePath);
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetImageItem", ex); }
            finally
            {
                // Disposing in finally closes the file on every path, including after an exception
                // in metadata reading.
                if (objPropImg != null) objPropImg.Dispose();
                objPropImg = null;
                // Setting parameters and locals to null in finally blocks, here and in the methods
                // below, only clears this method's own references. The caller's variables and
                // objects are not affected.
                ImageFilePath = null;
            }
            return imgItem;
        }
        /// <summary>
        /// Property of SetFileProperties
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFileProperties(String ImageFilePath)
        {
            // Fills the inherited file fields of the new item from the path and its FileInfo. Only
            // GetImageItem(string) calls it, after the metadata has been read.
            FileInfo finfo = null;
            try
            {
                if (!String.IsNullOrEmpty(ImageFilePath))
                {
                    finfo = new FileInfo(ImageFilePath);
                    // Access and write times become text with DateTime.ToString(), so their format
                    // follows the current culture.
                    LastOpened = finfo.LastAccessTime.ToString();
                    Modified = finfo.LastWriteTime.ToString();
                    // Splits the path at the last backslash: "C:\pics\a.jpg" gives Name "a.jpg"
                    // and FolderPath "C:\pics". With no backslash, LastIndexOf returns -1, so Name
                    // becomes the whole path. Substring(0, -1) then throws, the catch logs it, and
                    // Size and SizeOnDisk keep the re-encoded size.
                    Name = ImageFilePath.Substring(ImageFilePath.LastIndexOf('\\') + 1);
                    FolderPath = ImageFilePath.Substring(0, ImageFilePath.LastIndexOf('\\'));
                    // FileInfo.Length throws FileNotFoundException if the file is gone by now.
                    // SizeOnDisk copies Size and is not the allocated size on disk.
                    Size = finfo.Length;
                    SizeOnDisk = Size;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "SetFileProperties", ex); }
            finally
            {
                finfo = null;
                ImageFilePath = null;
            }
        }        
        /// <summary>
        /// Property of GetImageItem
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageItem GetImageItem(byte[] ImageContents)
        {
            // Builds a new ImageItem from encoded image bytes. It logs a message and returns null
            // when the array is null or empty or cannot be decoded. No file path is involved, so
            // Name, FolderPath and the file dates are not set here.
            ImageItem imgItem = null;
            Image objPropImg = null;
            try
            {
                if (ImageContents != null && ImageContents.Length > 0)
                {
                    // byteArrayToImage returns null instead of throwing for data it cannot decode;
                    // the else branch logs that case.
                    objPropImg = byteArrayToImage(ImageContents);
                    if (objPropImg != null)
                    {
                        imgItem = GetImageMetaData(objPropImg);
                    }
                    else
                    {
                        m_objLogFile.LogError("ImageItem", "GetImageItem", "Imgage object is null.");
                    }
                }
                else
                {
                    m_objLogFile.LogError("ImageItem", "GetImageItem", "Imgage content is null.");
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetImageItem", ex); }
            finally
            {
                ImageContents = null;
                // This method created the decoded image, so it disposes it once GetImageMetaData
                // has copied the values out as strings.
                if (objPropImg != null) objPropImg.Dispose();
                objPropImg = null;
            }
            return imgItem;
        }
        /// <summary>
        /// Property of GetImageItem
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageItem GetImageItem(Image Image)
        {
            // Reads metadata from an Image the caller supplies and returns a new ImageItem, or
            // null for a null image. The image is not disposed here, so the caller still owns it
            // and must release it.
            ImageItem imgItem = null;
            try
            {
                if (Image != null)
                {
                    // Size for this item comes from re-saving the image into memory, because there
                    // is no file to measure.
                    imgItem = GetImageMetaData(Image);                
                }
                else
                {
                    m_objLogFile.LogError("ImageItem", "GetImageItem", "Imgage object is null.");
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetImageItem", ex); }
            finally
            {
                Image = null;
            }
            return imgItem;
        }
        /// <summary>
        /// Property of GetImageMetaData
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImageItem GetImageMetaData(Image img)
        {
            // Always creates and returns a fresh item, even if reading fails partway. Once an
            // Image exists, callers get an item with whatever tags succeeded rather than null.
            ImageItem objImageItem = new ImageItem();
            try
            {
                // GetFileSize is called only when Size is not already positive. It re-encodes the
                // whole image, so this check is what decides whether that cost is paid.
                if (objImageItem.Size <= 0)
                {
                    objImageItem.Size = GetFileSize(img);
                    objImageItem.SizeOnDisk = objImageItem.Size;
                }
                // Marks the item as an image document before any tag is read, so the type is set
                // even if every tag fails.
                objImageItem.Type = DocumentType.Image;
                // Each PropertyItem is one tag. Id is the tag number, Type the GDI+ data type
                // code, Len the byte count and Value the raw bytes, which the handlers below
                // decode themselves.
                foreach (PropertyItem property in img.PropertyItems)
                {
                    // The inner try keeps one malformed tag from ending the loop. It is logged
                    // without its exception details, and the remaining tags are still read.
                    try
                    {
                        Object PropertyValue = new object();
                        // The type code is cast to PropertyTagType. Type codes with no case here,
                        // including any not listed, are skipped silently.
                        switch ((PropertyTagType)property.Type)
                        {
                            case PropertyTagType.Byte:
                              
                                // Tag 5 is the only Byte-typed tag handled. Its first byte selects
                                // the altitude reference label, and every other byte tag is
                                // ignored.
                                if (property.Id == 5)
                                {
                                    objImageItem.GPSAltitudeRef = GetGPSAltitudeRef(property.Value);
                                }
                                break;
                            case PropertyTagType.ASCII:
                                // The item is passed by ref, but the handler only sets properties
                                // on it and does not replace it.
                                SetAsciiPropertyValue(property, ref objImageItem);
                                break;
                            case PropertyTagType.Int16:                         
                                SetInt16PropertyValue(property, ref objImageItem);
                                break;
                            case PropertyTagType.Int32:
                            // Int32 and SLONG tags share one handler, which always reads a signed
                            // 32-bit value.
                            case PropertyTagType.SLONG:
                                SetSlongInt32PropertyValue(objImageItem, property);
                                break;
                            case PropertyTagType.Rational:
                            // Rational and SRational share one handler. Each per-tag helper there
                            // decides whether to read the numerator and denominator as signed or
                            // unsigned.
                            case PropertyTagType.SRational:                      
                                SetSRationalPropertyValue(property, ref objImageItem);
                                break;
                            case PropertyTagType.Undefined:
                                PropertyValue = "Undefined Data";
                                // Undefined tags carry opaque bytes; the handler decodes only the
                                // ids it lists and leaves the rest unset.
                                SetUndefinedProperValue(property, ref objImageItem);
                                break;
                        }
                    }
                    catch (Exception exProp) { m_objLogFile.LogError("ImageItem", "GetImageMetaData", "foreach->propertyItem"); }
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetImageMetaData", ex); }
            finally
            {
                img = null;
            }
            // Returns the item even when the outer catch ran, so callers always see a non-null
            // result from this method.
            return objImageItem;
        }
        /// <summary>
        /// Property of GetFileSize
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private long GetFileSize(Image img)
        {
            // Measures the image by saving it to memory in its own RawFormat. The result is the
            // length of a re-encoded copy and may differ from the original file. It is 0 if saving
            // fails.
            MemoryStream ms = null;
            Int64 lngByteSize = 0;
            try
            {
                ms = new MemoryStream();
                // Save throws when GDI+ has no encoder for RawFormat. The catch then leaves the
                // size at 0, which the caller stores as is.
                img.Save(ms, img.RawFormat);
                lngByteSize = ms.Length;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFileSize", ex); }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
                img = null;
            }
            return lngByteSize;
        }
        /// <summary>
        /// Property of SetSlongInt32PropertyValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSlongInt32PropertyValue(ImageItem objImageItem, PropertyItem property)
        {
            try
            {
                // Reads only the first four bytes as a signed integer, so a multi-value tag such
                // as 273 keeps only its first entry. A Value shorter than four bytes throws, is
                // logged, and the tag is skipped. BitConverter uses the machine's byte order.
                Object objValue = BitConverter.ToInt32(property.Value, 0);
                // Ids are tested one after another; an id not listed leaves the item unchanged.
                if (property.Id == 50970)
                {
                    objImageItem.ColorSpace = GetColorSpace(Convert.ToString(objValue));
                }
                else if (property.Id == 512)
                {
                    objImageItem.JPEGProc = GetJPEGProc(Convert.ToString(objValue));
                }
                else if (property.Id == 254)
                {
                    // Passes the integer itself rather than its text, because GetNewSubFileType
                    // converts it to hex before matching.
                    objImageItem.NewSubfileType = GetNewSubFileType(BitConverter.ToInt32(property.Value, 0));
                }
                else if (property.Id == 273)
                {
                    // Tags 273 and 279 store the first number as plain decimal text, with no
                    // lookup.
                    objImageItem.StripOffsets = Convert.ToString(objValue);
                }
                else if (property.Id == 279)
                {
                    objImageItem.StripBytesCount = Convert.ToString(objValue);
                }
                else if (property.Id == 292)
                {
                    objImageItem.T4Option = GetT4Option(Convert.ToString(objValue));
                }
                else if (property.Id == 293)
                {
                    objImageItem.T6Option = GetT6Option(Convert.ToString(objValue));
                }
                else if (property.Id == 257)
                {
                    // Convert.ToInt16 throws OverflowException for values above 32767 or below
                    // -32768. The catch logs it and the dimension keeps its constructor value of
                    // -1.
                    objImageItem.ImageHeight = Convert.ToInt16(objValue);
                }
                else if (property.Id == 256)
                {
                    objImageItem.ImageWidth = Convert.ToInt16(objValue);
                }
                else if (property.Id == 34665)
                {
                    // Tags 34665, 40965 and 34853 keep the raw number as text. The class does not
                    // read any data at that value.
                    objImageItem.IFD = Convert.ToString(objValue);
                }
                else if (property.Id == 40965)
                {
                    objImageItem.Interop = Convert.ToString(objValue);
                }
                else if (property.Id == 40962)
                {
                    objImageItem.PixelXDimension = Convert.ToString(objValue);
                }
                else if (property.Id == 40963)
                {
                    objImageItem.PixelYDimension = Convert.ToString(objValue);
                }
                else if (property.Id == 34853)
                {
                    objImageItem.GpsIFD = Convert.ToString(objValue);
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "SetSlongInt32PropertyValue", ex); }
        }
        /// <summary>
        /// Property of GetT6Option
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetT6Option(String opt)
        {
            // Only "1" has a label. Any other text, for example "4", is returned unchanged, and
            // null falls through as null.
            String strRet = opt;
            switch (opt)
            {
                case "1":
                    strRet = "Uncompressed";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetT4Option
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetT4Option(String opt)
        {
            // Matches the exact decimal strings "0" to "2". A value combining several bits, such
            // as "3", is not split into flags and comes back unchanged.
            String strRet = opt;
            switch (opt)
            {
                case "0":
                    strRet = "2-Dimensional encoding";
                    break;
                case "1":
                    strRet = "Uncompressed";
                    break;
                case "2":
                    strRet = "Fill bits added";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetNewSubFileType
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetNewSubFileType(int subFileType)
        {
            // Starts from the decimal text, so a value with no table entry still returns something
            // readable; for example, 9 becomes "0x9", matches nothing, and stays "9".
            String strRet = subFileType.ToString();
            String strVal = ConvertDecimalToHex(subFileType);
            // The key is "0x" plus the upper-case hex from ConvertDecimalToHex. For example, 1
            // becomes "0x1" (Reduced-resolution image) and 65537 becomes "0x10001". A negative
            // value makes ConvertDecimalToHex return null, so the key is just "0x" and the decimal
            // text is returned.
            switch ("0x" + strVal)
            {
                case "0x0":
                    strRet = "Full-resolution Image";
                    break;
                case "0x1":
                    strRet = "Reduced-resolution image";
                    break;
                case "0x02":
                    strRet = "Single page of multi-page image";
                    break;
                case "0x03":
                    strRet = "Single page of multi-page reduced-resolution image";
                    break;
                case "0x04":
                    strRet = "Transparency mask";
                    break;
                case "0x05":
                    strRet = "Transparency mask of reduced-resolution image";
                    break;
                case "0x06":
                    strRet = "Transparency mask of multi-page image";
                    break;
                case "0x07":
                    strRet = "Transparency mask of reduced-resolution multi-page image";
                    break;
                case "0x10001":
                    strRet = "Alternate reduced-resolution image";
                    break;
                case "0xffffffff":
                    strRet = "Invalid";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetJPEGProc
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetJPEGProc(String proc)
        {
            // Receives the Int32 from tag 512 as decimal text; only 1 and 14 have labels.
            String strRet = proc;
            switch (proc)
            {
                case "1":
                    strRet = "Baseline";
                    break;
                case "14":
                    strRet = "Lossless";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetColorSpace
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetColorSpace(String ColorSpace)
        {
            // Serves Int32 tag 50970: codes 0 to 4 get names and anything else passes through.
            // GetColorSpaceString, used for Int16 tag 40961, instead maps every unknown code to
            // one fixed label.
            String strRet = ColorSpace;
            try
            {
                switch (ColorSpace)
                {
                    case "0":
                        strRet = "Unknown";
                        break;
                    case "1":
                        strRet = "Gray Gamma 2.2";
                        break;
                    case "2":
                        strRet = "sRGB";
                        break;
                    case "3":
                        strRet = "Adobe RGB";
                        break;
                    case "4":
                        strRet = "ProPhoto RGB";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetColorSpace", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of byteArrayToImage
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Image byteArrayToImage(byte[] byteArrayIn)
        {
            // Decodes bytes into an Image through a MemoryStream. It logs and returns null when
            // the data is not a supported image.
            MemoryStream ms = null;
            Image returnImage = null;
            try
            {
                ms = new MemoryStream(byteArrayIn);
                // Image.FromStream reads the header and throws ArgumentException for unsupported
                // data; the catch turns that into a null result.
                returnImage = Image.FromStream(ms);
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "byteArrayToImage", ex); }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
                byteArrayIn = null;
            }
            return returnImage;
        }
        /// <summary>
        /// Property of GetGPSAltitudeRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSAltitudeRef(Byte[] bytes)
        {
            // Looks only at the first byte. Values 0 and 1 get labels; any other value returns
            // null rather than the number. An empty array throws IndexOutOfRangeException, which
            // is logged, and the result is also null.
            String strGPSAltitudeRef = null;
            try
            {
                // The byte is turned into decimal text so it can be matched against the string
                // cases.
                switch (bytes[0].ToString())
                {
                    case "0":
                        strGPSAltitudeRef = "Above sea level";
                        break;
                    case "1":
                        strGPSAltitudeRef = "Below sea level";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSAltitudeRef", ex); }

            return strGPSAltitudeRef;
        }
        /// <summary>
        /// Property of SetSRationalPropertyValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSRationalPropertyValue(PropertyItem property, ref ImageItem objImageItem)
        {
            try
            {
                // Each known id selects a helper that reads 8-byte pairs from property.Value,
                // numerator at offset 0 and denominator at 4. Unknown ids are ignored, and a
                // helper that fails returns null, which is stored as is.
                if (property.Id == 33434)
                {
                    objImageItem.ExposureTime = GetExposureTime(property.Value);
                }
                else if (property.Id == 33437)
                {
                    objImageItem.FNumber = GetFNumber(property.Value);
                }
                else if (property.Id == 37122)
                {
                    objImageItem.CompressedBitsPerPixel = GetCompressedBitsPerPixel(property.Value);
                }
                else if (property.Id == 37378)
                {
                    objImageItem.Aperture = GetApertureValue(property.Value);
                }
                else if (property.Id == 37379)
                {
                    objImageItem.Brightness = GetBrightnessValue(property.Value);
                }
                else if (property.Id == 37380)
                {
                    objImageItem.ExposureBiasValue = GetExposureBiasValue(property.Value);
                }
                else if (property.Id == 37381)
                {
                    objImageItem.MaxApertureValue = GetMaxApertureVal(property.Value);
                }
                else if (property.Id == 37386)
                {
                    objImageItem.FocalLength = GetFocalLength(property.Value);
                }
                else if (property.Id == 2)
                {
                    // GPS ids 2 and 4 hold three rationals each (degrees, minutes, seconds), so
                    // their helpers need 24 bytes.
                    objImageItem.GpsLatitude = GetGPSLatitude(property.Value);
                }
                else if (property.Id == 4)
                {
                    objImageItem.GPSLongitude = GetGPSLongitude(property.Value);
                }
                else if (property.Id == 6)
                {
                    objImageItem.GPSAltitude = GetGPSAltitude(property.Value);
                }
                else if (property.Id == 7)
                {
                    objImageItem.GPSTimeStamp = GetGPSTimeStamp(property.Value);
                }
                else if (property.Id == 11)
                {
                    objImageItem.GPSDOP = GetGPSDOP(property.Value);
                }
                else if (property.Id == 13)
                {
                    objImageItem.GPSSpeed = GetGPSSpeed(property.Value);
                }
                else if (property.Id == 15)
                {
                    objImageItem.GPSTrack = GetGPSTrack(property.Value);
                }
                else if (property.Id == 17)
                {
                    objImageItem.GPSImgDirection = GetGPSImgDirection(property.Value);
                }
                else if (property.Id == 24)
                {
                    objImageItem.GPSDestBearing = GetGPSDestBearing(property.Value);
                }
                else if (property.Id == 26)
                {
                    objImageItem.GPSDestDistance = GetGPSDestinationDistance(property.Value);
                }
                else if (property.Id == 41486)
                {
                    // Focal plane resolutions are stored as a computed quotient. GPS distance,
                    // bearing, direction, speed and track keep the unreduced "n / d" form.
                    objImageItem.FocalPlaneXResolution = GetFocalPlaneXResolution(property.Value);
                }
                else if (property.Id == 41487)
                {
                    objImageItem.FocalPlaneYResolution = GetFocalPlaneYResolution(property.Value);
                }
                else if (property.Id == 41483)
                {
                    objImageItem.FlashEnergy = GetBeamCandlePowerSeconds(property.Value);
                }
                else if (property.Id == 37377)
                {
                    objImageItem.ShutterSpeedValue = GetShutterSpeed(property.Value);
                }
                else if (property.Id == 37382)
                {
                    objImageItem.SubjectDistance = GetSubjectDistance(property.Value);
                }
                else if (property.Id == 20)
                {
                    // Destination latitude and longitude reuse the position helpers, so their text
                    // format matches GpsLatitude and GPSLongitude.
                    objImageItem.GPSDestLatitude = GetGPSLatitude(property.Value);
                }
                else if (property.Id == 22)
                {
                    objImageItem.GPSDestLongitude = GetGPSLongitude(property.Value);
                }
                else if (property.Id == 37397)
                {
                    objImageItem.ExposureIndex = GetExposureIndex(property.Value);
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSRationalPropertyValue", ex); }
            finally
            {
                property = null;
            }
        }
        /// <summary>
        /// Property of GetExposureIndex
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetExposureIndex(Byte[] bytes)
        {
            // Concatenates each byte's decimal text with no separator, so {1, 0, 0, 0, 1, 0, 0, 0}
            // gives "10001000". The bytes are not read as a fraction. Null or empty input returns
            // null.
            String strVal = null;
            try
            {
                if (bytes != null && bytes.Length > 0)
                {
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        strVal += bytes[i].ToString();
                    }
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetExposureIndex", ex); }

            return strVal;
        }
        /// <summary>
        /// Property of GetGPSDestinationLatitude
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSDestinationLatitude(Byte[] bytes)
        {
            string strVal = null;
            try
            {
                // Same layout as GetGPSLatitude: six unsigned 32-bit values at offsets 0 to 20
                // forming degree, minute and second fractions. Fewer than 24 bytes throw before
                // strVal is set, so the result is null.
                UInt32 deg1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 deg2 = BitConverter.ToUInt32(bytes, 4);
                UInt32 min1 = BitConverter.ToUInt32(bytes, 8);
                UInt32 min2 = BitConverter.ToUInt32(bytes, 12);
                UInt32 sec1 = BitConverter.ToUInt32(bytes, 16);
                UInt32 sec2 = BitConverter.ToUInt32(bytes, 20);
                strVal = ((Double)deg1 / (Double)deg2).ToString();
                strVal = String.Format("{0}°", strVal);
                Object Minute = ((Double)min1 / (Double)min2).ToString();
                Object Second = ((Double)sec1 / (Double)sec2).ToString();
                strVal = strVal + " " + Minute + "' " + Second;
                if (strVal.ToString() == "NaN") strVal = "0";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSDestinationLatitude", ex); }

            return strVal;
        }
        /// <summary>
        /// Property of GetSubjectDistance
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSubjectDistance(Byte[] subjectDistBytes)
        {
            String subjectDistance = null;
            try
            {
                // Divides the unsigned numerator by the denominator as doubles, so 350/100 gives
                // "3.5". A zero denominator gives the culture's infinity or NaN text, not an
                // exception.
                UInt32 val1 = BitConverter.ToUInt32(subjectDistBytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(subjectDistBytes, 4);

                subjectDistance = ((Double)val1 / (Double)val2).ToString();
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSubjectDistance", ex); }
            finally
            {
                subjectDistBytes = null;
            }
            return subjectDistance;
        }
        /// <summary>
        /// Property of GetShutterSpeed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetShutterSpeed(Byte[] ShutterBytes)
        {
            String shutterSpeed = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(ShutterBytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(ShutterBytes, 4);

                // For example, 1000/100 gives "AV = 10 APEX". The decimal separator follows the
                // current culture.
                shutterSpeed = ((Double)val1 / (Double)val2).ToString();
                shutterSpeed = "AV = " + shutterSpeed + " APEX";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetShutterSpeed", ex); }
            finally
            {
                ShutterBytes = null;
            }
            return shutterSpeed;
        }
        /// <summary>
        /// Property of GetBeamCandlePowerSeconds
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetBeamCandlePowerSeconds(Byte[] bytes)
        {
            //BCPS
            String bcps = null;
            try
            {
                // Quotient of two unsigned 32-bit values, for example 15/10 gives "1.5". An array
                // shorter than eight bytes makes BitConverter throw, and null is returned.
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                bcps = ((Double)val1 / (Double)val2).ToString();
            }
            catch(Exception ex) { m_objLogFile.LogError("ImageItem", "GetBeamCandlePowerSeconds", ex); }

            return bcps;
        }
        /// <summary>
        /// Property of GetFocalPlaneXResolution
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFocalPlaneXResolution(Byte[] bytes)
        {
           // FocalXRes
            String strVal = null;
            try
            {
                // The null and empty check skips the work when there is no data. An array of 1 to
                // 7 bytes still makes BitConverter throw, which is logged. For example, 4000/1
                // gives "4000".
                if (bytes != null && bytes.Length > 0)
                {
                    strVal = ((Double)BitConverter.ToUInt32(bytes, 0) / (Double)BitConverter.ToUInt32(bytes, 4)).ToString();
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFocalPlaneXResolution", ex); }
            finally {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetFocalPlaneYResolution
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFocalPlaneYResolution(Byte[] bytes)
        {
            //FocalYRes
            String strVal = null;
            try
            {
                if (bytes != null && bytes.Length > 0)
                {
                    // Same computation as the X resolution, applied to tag 41487.
                    strVal = ((Double)BitConverter.ToUInt32(bytes, 0) / (Double)BitConverter.ToUInt32(bytes, 4)).ToString();
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFocalPlaneYResolution", ex); }
            finally
            {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetGPSDestinationDistance
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSDestinationDistance(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // Keeps the fraction unreduced as text, for example 1500/100 gives "1500 / 100".
                // The unit letter comes separately from ASCII tag 25.
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSDestinationDistance", ex); }
            finally
            {
                bytes = null;
            }

            return strVal;
        }
        /// <summary>
        /// Property of GetGPSDestBearing
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSDestBearing(Byte[] bytes)
        {
            string strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // Keeps the bearing as the unreduced fraction, for example 9000/100 gives "9000 /
                // 100". Whether it is true or magnetic comes from ASCII tag 23.
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSTrack", ex); }
            finally
            {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetGPSImgDirection
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSImgDirection(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // Same "n / d" text as the other GPS fraction helpers, for example 18050/100 gives
                // "18050 / 100".
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSTrack", ex); }
            finally
            {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetGPSTrack
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSTrack(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // Track is kept as the raw fraction; its reference letter arrives separately
                // through ASCII tag 14.
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSTrack", ex); }
            finally
            {
                bytes = null;
            }

            return strVal;
        }
        /// <summary>
        /// Property of GetGPSSpeed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSSpeed(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // Renders only the fraction; the speed unit comes from ASCII tag 12 through
                // GetGPSSpeedRef. This helper has no finally block but otherwise matches the
                // others.
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSSpeed", ex); }

            return strVal;
        }
        /// <summary>
        /// PropertyOfGetGPSDOP
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSDOP(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // The precision value is kept as text such as "25 / 10" and is not divided.
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSDOP", ex); }
            finally
            {
                bytes = null;
            }

            return strVal;
        }
        /// <summary>
        /// PropertyOfGetGPSTimeStamp
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSTimeStamp(Byte[] bytes)
        {
            string strVal = null;
            try
            {
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSTimeStamp", ex); }

            return strVal;
        }
        /// <summary>
        /// PropertyOfGetGPSAltitude
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSAltitude(Byte[] bytes)
        {
            string strVal=null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // Reads the numbers as unsigned and keeps them as "n / d". Above or below sea
                // level is recorded separately by byte tag 5 in GPSAltitudeRef.
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSAltitude", ex); }
            finally
            {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// PropertyOfGetGPSLongitude
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSLongitude(Byte[] bytes)
        {           
            string strVal = null;
            try
            {
                // Reads three unsigned rationals: degrees at bytes 0-7, minutes at 8-15 and
                // seconds at 16-23. Fewer than 24 bytes throw before strVal is assigned, so null
                // is returned.
                UInt32 deg1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 deg2 = BitConverter.ToUInt32(bytes, 4);
                UInt32 min1 = BitConverter.ToUInt32(bytes, 8);
                UInt32 min2 = BitConverter.ToUInt32(bytes, 12);
                UInt32 sec1 = BitConverter.ToUInt32(bytes, 16);
                UInt32 sec2 = BitConverter.ToUInt32(bytes, 20);
                // For example, 73/1, 59/1, 825/100 gives "73° 59' 8.25". East or west is kept
                // separately in GpsLongitudeRef.
                strVal = ((Double)deg1 / (Double)deg2).ToString();
                strVal = String.Format("{0}°", strVal);
                Object min = ((Double)min1 / (Double)min2).ToString();
                Object sec = ((Double)sec1 / (Double)sec2).ToString();
                strVal = strVal + " " + min + "' " + sec;
                if (strVal.ToString() == "NaN") strVal = "0";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSLongitude", ex); }
            finally
            {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// PropertyOfGetGPSLatitude
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSLatitude(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                // Same 24-byte, three-rational layout as GetGPSLongitude, used for both the
                // position (id 2) and the destination (id 20).
                UInt32 deg1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 deg2 = BitConverter.ToUInt32(bytes, 4);
                UInt32 min1 = BitConverter.ToUInt32(bytes, 8);
                UInt32 min2 = BitConverter.ToUInt32(bytes, 12);
                UInt32 sec1 = BitConverter.ToUInt32(bytes, 16);
                UInt32 sec2 = BitConverter.ToUInt32(bytes, 20);
                // For example, 40/1, 26/1, 4650/100 gives "40° 26' 46.5". No seconds mark is
                // appended, and north or south comes from a separate ref tag.
                strVal = ((Double)deg1 / (Double)deg2).ToString();
                strVal = String.Format("{0}°", strVal);
                Object min = ((Double)min1 / (Double)min2).ToString();
                Object sec = ((Double)sec1 / (Double)sec2).ToString();
                strVal = strVal + " " + min + "' " + sec;
                if (strVal.ToString() == "NaN") strVal = "0";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSLatitude", ex); }
            finally {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// PropertyOfGetFocalLength
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFocalLength(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // For example, 50/1 gives "50 mm (50 / 1)" and 185/10 gives "18.5 mm (185 / 10)",
                // keeping both the quotient and the raw pair.
                strVal = ((Double)val1 / (Double)val2).ToString();
                strVal = strVal + " mm " + "(" + val1 + " / " + val2 + ")";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFocalLength", ex); }
            finally
            {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// PropertyOfGetMaxApertureVal
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetMaxApertureVal(Byte[] bytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(bytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(bytes, 4);
                // For example, 300/100 gives "AV = 3 APEX".
                strVal = ((Double)val1 / (Double)val2).ToString();
                strVal = "AV = " + strVal + " APEX";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetMaxApertureVal", ex); }
            finally
            {
                bytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetExposureBiasValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetExposureBiasValue(Byte[] exposureBias)
        {
            String strVal = null;
            try
            {
                // Read as signed Int32 values so a negative bias keeps its sign, for example -2/3
                // gives "-2 / 3". The fraction is neither reduced nor divided.
                Int32 val1 = BitConverter.ToInt32(exposureBias, 0);
                Int32 val2 = BitConverter.ToInt32(exposureBias, 4);
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetApertureValue", ex); }
            return strVal;
        }
        /// <summary>
        /// Property of GetBrightnessValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetBrightnessValue(Byte[] brightnessBytes)
        {
            String strVal = null;
            try
            {
                // Signed like the exposure bias, so -150/100 gives "-150 / 100".
                Int32 val1 = BitConverter.ToInt32(brightnessBytes, 0);
                Int32 val2 = BitConverter.ToInt32(brightnessBytes, 4);
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetApertureValue", ex); }
            finally
            {
                brightnessBytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetApertureValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetApertureValue(Byte[] apertureBytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(apertureBytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(apertureBytes, 4);
                // For example, 297/100 gives "AV = 2.97 APEX". A zero denominator puts infinity or
                // NaN text between the prefix and suffix.
                strVal = ((Double)val1 / (Double)val2).ToString();
                strVal = "AV = " + strVal + " APEX";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetApertureValue", ex); }
            finally
            {
                apertureBytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetCompressedBitsPerPixel
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetCompressedBitsPerPixel(Byte[] compressedBits)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(compressedBits, 0);
                UInt32 val2 = BitConverter.ToUInt32(compressedBits, 4);
                // Left as an unreduced fraction, for example 4/1 gives "4 / 1".
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetCompressedBitsPerPixel", ex); }
            finally
            {
                compressedBits = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetFNumber
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFNumber(Byte[] exposureBytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(exposureBytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(exposureBytes, 4);
                // For example, 28/10 gives "f / 2.8 (28 / 10)", showing both the computed f-number
                // and the stored pair.
                strVal = ((Double)val1 / (Double)val2).ToString();
                strVal = "f / " + strVal + " ("+val1+" / " + val2 +")";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFNumber", ex); }
            finally
            {
                exposureBytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetExposureTime
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetExposureTime(Byte[] exposureBytes)
        {
            String strVal = null;
            try
            {
                UInt32 val1 = BitConverter.ToUInt32(exposureBytes, 0);
                UInt32 val2 = BitConverter.ToUInt32(exposureBytes, 4);
                // Kept as the raw fraction, for example 1/250 gives "1 / 250" and 10/1 gives "10 /
                // 1".
                strVal = val1 + " / " + val2;
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetExposureTime", ex); }
            finally
            {
                exposureBytes = null;
            }
            return strVal;
        }
        /// <summary>
        /// Property of GetCustomRenderedString
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetCustomRenderedString(String RenderedString)
        {
            // Maps "0" and "1" only; other codes and null pass through unchanged.
            String strResult = RenderedString;
            try
            {
                switch (RenderedString)
                {
                    case "0":
                        strResult = "Normal process";
                        break;
                    case "1":
                        strResult = "Custom process";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetCustomRenderedString", ex); }
            return strResult;
        }
        /// <summary>
        /// Property of GetExifLightSource
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetExifLightSource(string LightSource)
        {
            // Receives the Int16 light source as text. Codes without a case, such as "5" or "16",
            // are returned as given.
            String strResult = LightSource;
            try
            {
                switch (LightSource)
                {
                    case "0":
                        strResult = "Unknown";
                        break;
                    case "1":
                        strResult = "Daylight";
                        break;
                    case "2":
                        strResult = "Fluorescent";
                        break;
                    case "3":
                        strResult = "Tungsten (incandescent light)";
                        break;
                    case "4":
                        strResult = "Flash";
                        break;
                    case "9":
                        strResult = "Fine weather";
                        break;
                    case "10":
                        strResult = "Cloudy weather";
                        break;
                    case "11":
                        strResult = "Shade";
                        break;
                    case "12":
                        strResult = "Daylight fluorescent (D 5700 - 7100K)";
                        break;
                    case "13":
                        strResult = "Day white fluorescent (N 4600 - 5400K)";
                        break;
                    case "14":
                        strResult = "Cool white fluorescent (W 3900 - 4500K)";
                        break;
                    case "15":
                        strResult = "White fluorescent (WW 3200 - 3700K)";
                        break;
                    case "17":
                        strResult = "Standard light A";
                        break;
                    case "18":
                        strResult = "Standard light B";
                        break;
                    case "19":
                        strResult = "Standard light C";
                        break;
                    case "20":
                        strResult = "D55";
                        break;
                    case "21":
                        strResult = "D65";
                        break;
                    case "22":
                        strResult = "D75";
                        break;
                    case "23":
                        strResult = "D50";
                        break;
                    case "24":
                        strResult = "ISO studio tungsten";
                        break;
                    case "255":
                        strResult = "Other light source";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetExifLightSource", ex); }
            return strResult;
        }
        /// <summary>
        /// Property of GetGPSLatitudeRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSLatitudeRef(String LatitudeRef)
        {
            // Matches the single-letter ASCII value exactly. Lower case or any other letter comes
            // back unchanged.
            String strResult = LatitudeRef;
            try
            {
                switch (LatitudeRef)
                {
                    case "N":
                        strResult = "North latitude";
                        break;
                    case "S":
                        strResult = "South latitude";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSLatitudeRef", ex); }

            return strResult;
        }
        /// <summary>
        /// Property of GetGPSLongitudeRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSLongitudeRef(String LongitudeRef)
        {
            // Used both for the position ref (tag 3) and the destination ref (tag 21). Only
            // upper-case "E" and "W" get labels.
            String strResult = LongitudeRef;
            try
            {
                switch (LongitudeRef)
                {
                    case "E":
                        strResult = "East longitude";
                        break;
                    case "W":
                        strResult = "West longitude";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSLongitudeRef", ex); }
            return strResult;
        }
        /// <summary>
        /// Property of SetAsciiPropertyValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAsciiPropertyValue(PropertyItem property, ref ImageItem objImageItem)
        {
            object objValue = null;
            ASCIIEncoding asciiEncoding = null;
            try
            {
                asciiEncoding = new ASCIIEncoding();
                // Len - 1 drops the last byte, the terminating zero of an ASCII tag, so "ABC" plus
                // a zero byte becomes "ABC". A Len of 0 makes the count -1, GetString throws, and
                // the tag is logged and skipped. ASCIIEncoding turns bytes above 127 into '?'.
                objValue = asciiEncoding.GetString(property.Value, 0, property.Len - 1);

                // Matches on the decimal text of the id; ids not listed are ignored.
                switch (property.Id.ToString())
                {
                    case "10":
                        // GetString does not return null, so this check passes whenever the decode
                        // above succeeded.
                        if (objValue != null)
                        {
                            objImageItem.GPSMeasureMode = GetGPSMeasureMode(Convert.ToString(objValue));
                        }
                        break;
                    case "9":
                        if (objValue != null)
                        {
                            objImageItem.GPSStatus = GetGPSStatus(Convert.ToString(objValue));
                        }
                        break;
                    case "12":
                        objImageItem.GPSSpeedRef = GetGPSSpeedRef(Convert.ToString(objValue));
                        break;
                    case "14":
                        objImageItem.GPSTrackRef = GetGPSTrackRef(Convert.ToString(objValue));
                        break;
                    case "16":
                        objImageItem.GPSImgDirectionRef = GetGPSImageDirectionRef(Convert.ToString(objValue));
                        break;
                    case "23":
                        objImageItem.GPSDestBearingRef = GetGPSDestBearingRef(Convert.ToString(objValue));
                        break;
                    case "25":
                        objImageItem.GPSDestDistanceRef = GetGPSDestDistanceRef(Convert.ToString(objValue));
                        break;
                    case "1":
                        objImageItem.GPSLatitudeRef = GetGPSLatitudeRef(Convert.ToString(objValue));
                        break;
                    case "3":
                        objImageItem.GpsLongitudeRef = GetGPSLongitudeRef(Convert.ToString(objValue));
                        break;

                    // Tag 306 sets both DateTime and the inherited Created value. Created is
                    // assigned in its own try, so a failure there is logged while DateTime keeps
                    // its value.
                    case "306":
                        objImageItem.DateTime = Convert.ToString(objValue);
                        try
                        {
                            objImageItem.Created = objImageItem.DateTime;
                        }
                        catch (Exception ex) { m_objLogFile.LogError("ImageItem", "SetAsciiPropertyValue", ex); }
                        break;
                    case "315":
                        objImageItem.Artist = Convert.ToString(objValue);
                        break;
                    case "33432":
                        objImageItem.Copyright = Convert.ToString(objValue);
                        break;
                    case "271":
                        objImageItem.CameraMake = Convert.ToString(objValue);
                        break;
                    case "272":
                        objImageItem.CameraModel = Convert.ToString(objValue);
                        break;
                    case "36868":
                        objImageItem.DateTimeDigitized = Convert.ToString(objValue);
                        break;
                    case "37522":
                        objImageItem.SubSecTimeDigitized = Convert.ToString(objValue);
                        break;
                    case "36867":
                        objImageItem.DateTimeOriginal = Convert.ToString(objValue);
                        break;
                    case "37521":
                        objImageItem.SubSecTimeOriginal = Convert.ToString(objValue);
                        break;
                    case "37520":
                        objImageItem.SubSecTime = Convert.ToString(objValue);
                        break;
                    case "40964":
                        objImageItem.RelatedSoundFile = Convert.ToString(objValue);
                        break;
                    case "34852":
                        objImageItem.SpectralSensitivity = Convert.ToString(objValue);
                        break;
                    case "19":
                        // The destination latitude ref goes through GetDestLatitudeRef, which has
                        // the same N/S labels as GetGPSLatitudeRef.
                        objImageItem.GPSDestLatitudeRef = GetDestLatitudeRef(Convert.ToString(objValue));
                        break;
                    case "21":
                        // The destination longitude ref reuses GetGPSLongitudeRef, so it gets the
                        // same E/W labels as the position.
                        objImageItem.GPSDestLongitudeRef = GetGPSLongitudeRef(Convert.ToString(objValue));
                        break;
                    case "18":
                        // Map datum, date stamp and the remaining text tags below are stored
                        // exactly as decoded, with no lookup.
                        objImageItem.GPSMapDatum = Convert.ToString(objValue);
                        break;
                    case "29":
                        objImageItem.GPSDateStamp = Convert.ToString(objValue);
                        break;
                    case "316":
                        objImageItem.HostComputer = Convert.ToString(objValue);
                        break;
                    case "270":
                        objImageItem.ImageDescription = Convert.ToString(objValue);
                        break;
                    case "333":
                        objImageItem.InkNames = Convert.ToString(objValue);
                        break;
                    case "305":
                        objImageItem.SoftwareUsed = Convert.ToString(objValue);
                        break;                  
                    case "337":
                        objImageItem.TargetPrinter = Convert.ToString(objValue);
                        break;
                   
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "SetAsciiPropertyValue", ex); }
            finally
            {
                property = null;
                objValue = null;
                asciiEncoding = null;
            }
        }
        /// <summary>
        /// Property of GetDestLatitudeRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetDestLatitudeRef(String latRef)
        {
            // Same mapping as GetGPSLatitudeRef but without a try block. A null input matches
            // nothing and returns null.
            String strRet = latRef;
            switch (latRef)
            {
                case "N":
                    strRet = "North latitude";
                    break;
                case "S":
                    strRet = "South latitude";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetGPSDestDistanceRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSDestDistanceRef(String DestDistRef)
        {
            // K, M and N are the only letters with labels. N means knots here, while the latitude
            // helpers map N to north.
            String strRet = DestDistRef;
            try
            {
                switch (DestDistRef)
                {
                    case "K":
                        strRet = "Kilometers";
                        break;
                    case "M":
                        strRet = "Miles";
                        break;
                    case "N":
                        strRet = "Knots";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GPSDestDistanceRef", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetGPSTrackRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSTrackRef(String TrackRef)
        {
            // The T and M labels are the same as in GetGPSDestBearingRef and
            // GetGPSImageDirectionRef; other letters pass through.
            String strRet = TrackRef;
            try
            {
                switch (TrackRef)
                {
                    case "T":
                        strRet = "True direction";
                        break;
                    case "M":
                        strRet = "Magnetic direction";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSTrackRef", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetGPSDestBearingRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSDestBearingRef(String DestBearingRef)
        {
            String strRet = DestBearingRef;
            try
            {
                switch (DestBearingRef)
                {
                    case "T":
                        strRet = "True direction";
                        break;
                    case "M":
                        strRet = "Magnetic direction";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSDestBearingRef", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetGPSImageDirectionRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSImageDirectionRef(String ImageDirRef)
        {
            String strRet = ImageDirRef;
            try
            {
                switch (ImageDirRef)
                {
                    case "T":
                        strRet = "True direction";
                        break;
                    case "M":
                        strRet = "Magnetic direction";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSImageDirectionRef", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetGPSSpeedRef
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSSpeedRef(String GpsSpeedRef)
        {
            // Labels are speeds per hour; GetGPSDestDistanceRef maps the same letters to distance
            // units instead.
            String strResult = GpsSpeedRef;
            try
            {
                switch (GpsSpeedRef)
                {
                    case "K":
                        strResult = "Kilometers per hour";
                        break;
                    case "M":
                        strResult = "Miles per hour";
                        break;
                    case "N":
                        strResult = "Knots";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSSpeedRef", ex); }

            return strResult;
        }
        /// <summary>
        /// Property of GetGPSMeasureMode
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSMeasureMode(String measureMode)
        {
            // Receives the ASCII text of tag 10; only "2" and "3" have labels.
            String strResult = measureMode;
            try
            {
                switch (measureMode)
                {
                    case "2":
                        strResult = "2-dimensional measurement";
                        break;
                    case "3":
                        strResult = "3-dimensional measurement";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSMeasureMode", ex); }
            return strResult;
        }
        /// <summary>
        /// Property of GetColorSpaceString
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetColorSpaceString(String colorSpace)
        {
            // Unlike the other lookups, every value except "1", including null, becomes
            // "Uncalibrated" instead of being passed through.
            string strValue = null;
            try
            {
                switch (colorSpace)
                {
                    case "1":
                        strValue = "sRGB";
                        break;
                    default:
                        strValue = "Uncalibrated";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetColorSpaceString", ex); }
            return strValue;
        }
        /// <summary>
        /// Property of SetInt16PropertyValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetInt16PropertyValue(PropertyItem property, ref ImageItem objImageItem)
        {
            object objValue = null;
            try
            {
                // Reads only the first two bytes as a signed 16-bit value, so a multi-value tag
                // keeps its first entry. Codes from 32768 to 65535 come out negative; for example,
                // 65535 becomes "-1". Fewer than two bytes throw and the tag is skipped.
                objValue = BitConverter.ToInt16(property.Value, 0);
                // Matches on the decimal id text. Most cases send the number's text to a lookup
                // helper, and a few store it verbatim.
                switch (property.Id.ToString())
                {
                    case "37383":
                        // objValue holds a boxed short, so this check always passes once the read
                        // above succeeded.
                        if (objValue != null)
                        {
                            objImageItem.MeteringMode = GetMeteringModeString(objValue.ToString());
                        }
                        break;
                    case "531":
                        if (objValue != null)
                        {
                            objImageItem.YCbCrPositioning = GetYCbCrPositioningString(objValue.ToString());
                        }
                        break;
                    case "34850":
                        if (objValue != null)
                        {
                            objImageItem.ExposureProgram = GetExposureProgramString(objValue.ToString());
                        }
                        break;
                    case "37385":
                        if (objValue != null)
                        {
                            // GetFlashStatus takes the number itself rather than text because it
                            // matches on a padded hex string.
                            objImageItem.FlashStatus = GetFlashStatus(BitConverter.ToInt16(property.Value, 0));
                        }
                        break;
                    case "40961":
                        if (objValue != null)
                        {
                            objImageItem.ColorSpace = GetColorSpaceString(objValue.ToString());
                        }
                        break;
                    case "37384":
                        objImageItem.LightSource = GetExifLightSource(objValue.ToString());
                        break;
                    case "41985":
                        objImageItem.CustomRendered = GetCustomRenderedString(objValue.ToString());
                        break;
                    case "41987":
                        objImageItem.WhiteBalance = GetWhiteBalanceString(objValue.ToString());
                        break;
                    case "41990":
                        objImageItem.SceneCaptureType = GetSceneCaptureType(objValue.ToString());
                        break;
                    case "41991":
                        objImageItem.GainControl = GetGainControl(objValue.ToString());
                        break;
                    case "41992":
                        objImageItem.Contrast = GetContrast(objValue.ToString());
                        break;
                    case "41993":
                        objImageItem.Saturation = GetSaturation(objValue.ToString());
                        break;
                    case "41994":
                        objImageItem.Sharpness = GetSharpness(objValue.ToString());
                        break;
                    case "41996":
                        objImageItem.SubjectDistance = GetSubjectDistanceRange(objValue.ToString());
                        break;
                    case "30":
                        objImageItem.GPSDifferential = GetGPSDifferential(objValue.ToString());
                        break;
                    case "37392":
                        objImageItem.FocalPlaneResolutionUnit = GetFocalPlaneResolutionUnit(Convert.ToString(objValue));
                        break;
                    case "34855":
                        // ISO speed, bits per sample and the other counts below are stored as
                        // plain decimal text of the first value.
                        objImageItem.ISOSpeedRatings = Convert.ToString(objValue);
                        break;
                    case "259":
                        objImageItem.Compression = GetCompression(Convert.ToString(objValue));
                        break;
                    case "258":
                        objImageItem.BitsPerSample = Convert.ToString(objValue);
                        break;
                    case "37399":
                        objImageItem.SensingMethod = GetSensingMethod(Convert.ToString(objValue));
                        break;
                    case "37396":
                        objImageItem.SubjectLocation = Convert.ToString(objValue);
                        break;
                    case "338":
                        objImageItem.ExtraSamples = Convert.ToString(objValue);
                        break;
                    case "266":
                        objImageItem.FillOrder = GetFillOrder(Convert.ToString(objValue));
                        break;
                    case "290":
                        objImageItem.GrayResponseUnit = GetGrayResponseUnit(Convert.ToString(objValue));
                        break;
                    case "321":
                        objImageItem.HalftoneHints = Convert.ToString(objValue);
                        break;
                    case "332":
                        objImageItem.Inkset = GetInkSet(Convert.ToString(objValue));
                        break;
                    case "515":
                        objImageItem.JPEGRestartInterval = Convert.ToString(objValue);
                        break;
                    case "334":
                        objImageItem.NumberOfInks = Convert.ToString(objValue);
                        break;
                    case "274":
                        objImageItem.Orientation = GetOrientation(Convert.ToString(objValue));
                        break;
                    case "262":
                        objImageItem.PhotometricInterp = GetPhotometricInterp(Convert.ToString(objValue));
                        break;
                    case "284":
                        objImageItem.PlanarConfig = GetPlanarConfig(Convert.ToString(objValue));
                        break;
                    case "317":
                        objImageItem.Predictor = GetPredictor(Convert.ToString(objValue));
                        break;
                    case "339":
                        objImageItem.SampleFormat = GetSampleFormat(Convert.ToString(objValue));
                        break;
                    case "277":
                        objImageItem.SamplesPerPixel = Convert.ToString(objValue);
                        break;
                    case "341":
                        objImageItem.SMaxSampleValue = Convert.ToString(objValue);
                        break;
                    case "340":
                        objImageItem.SMinSampleValue = Convert.ToString(objValue);
                        break;
                    case "263":
                        objImageItem.ThreshHolding = GetThreshHolding(Convert.ToString(objValue));
                        break;
                    case "325":
                        objImageItem.TileByteCounts = Convert.ToString(objValue);
                        break;
                    case "323":
                        objImageItem.TileLength = Convert.ToString(objValue);
                        break;
                    case "324":
                        objImageItem.TileOffset = Convert.ToString(objValue);
                        break;
                    case "322":
                        objImageItem.TileWidth = Convert.ToString(objValue);
                        break;
                    case "342":
                        objImageItem.TransferRange = Convert.ToString(objValue);
                        break;
                    case "265":
                        // Converting a short with Convert.ToInt16 cannot overflow, so the cell
                        // sizes are set whenever their tag is present.
                        objImageItem.CellHeight = Convert.ToInt16(objValue);
                        break;
                    case "264":
                        objImageItem.CellWidth = Convert.ToInt16(objValue);
                        break;
                }

            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "SetInt16PropertyValue", ex); }
            finally
            {
                property = null;
                objValue = null;
            }
        }
        /// <summary>
        /// Property of GetThreshHolding
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetThreshHolding(String threshold)
        {
            // Codes 1 to 3 get labels; other codes pass through.
            String strRet = threshold;
            switch (threshold)
            {
                case "1":
                    strRet = "No dithering or halftoning";
                    break;
                case "2":
                    strRet = "Ordered dither or halftone";
                    break;
                case "3":
                    strRet = "Randomized dither";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetSampleFormat
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSampleFormat(String format)
        {
            // Codes 1 to 6 map to labels; other codes pass through unchanged.
            String strRet = format;
            switch (format)
            {
                case "1":
                    strRet = "Unsigned";
                    break;
                case "2":
                    strRet = "Signed ";
                    break;
                case "3":
                    strRet = "Float";
                    break;
                case "4":
                    strRet = "Undefined ";
                    break;
                case "5":
                    strRet = "Complex int";
                    break;
                case "6":
                    strRet = "Complex float";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetPredictor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetPredictor(String predictorVal)
        {
            // Only codes 1 and 2 have labels.
            String strRet = predictorVal;
            switch (predictorVal)
            {
                case "1":
                    strRet = "None";
                    break;
                case "2":
                    strRet = "Horizontal differencing";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetPlanarConfig
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetPlanarConfig(String config)
        {
            // Codes 1 and 2 map to "Chunky" and "Planar"; anything else passes through.
            String strRet = config;
            switch (config)
            {
                case "1":
                    strRet = "Chunky";
                    break;
                case "2":
                    strRet = "Planar";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetPhotometricInterp
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetPhotometricInterp(String interp)
        {
            // Covers codes 0 to 6, 8 to 10 and a few larger codes; for example, 2 gives "RGB".
            // Code 7 has no case and is returned as "7".
            String strRet = interp;
            switch (interp)
            {
                case "0":
                    strRet = "WhiteIsZero";
                    break;
                case "1":
                    strRet = "BlackIsZero";
                    break;
                case "2":
                    strRet = "RGB";
                    break;
                case "3":
                    strRet = "RGB Palette";
                    break;
                case "4":
                    strRet = "Transparency Mask";
                    break;
                case "5":
                    strRet = "CMYK";
                    break;
                case "6":
                    strRet = "YCbCr";
                    break;
                case "8":
                    strRet = "CIELab";
                    break;
                case "9":
                    strRet = "ICCLab";
                    break;
                case "10":
                    strRet = "ITULab";
                    break;
                case "32803":
                    strRet = "Color Filter Array";
                    break;
                case "32844":
                    strRet = "Pixar LogL";
                    break;
                case "32845":
                    strRet = "Pixar LogLuv";
                    break;
                case "34892":
                    strRet = "Linear Raw";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetOrientation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetOrientation(String orientation)
        {
            // Codes 1 to 8 have labels, for example 6 gives "Rotate 90 CW". Anything else passes
            // through.
            String strRet = orientation;
            switch (orientation)
            {
                case "1":
                    strRet = "Horizontal (normal)";
                    break;
                case "2":
                    strRet = "Mirror horizontal";
                    break;
                case "3":
                    strRet = "Rotate 180";
                    break;
                case "4":
                    strRet = "Mirror vertical";
                    break;
                case "5":
                    strRet = "Mirror horizontal and rotate 270 CW";
                    break;
                case "6":
                    strRet = "Rotate 90 CW";
                    break;
                case "7":
                    strRet = "Mirror horizontal and rotate 90 CW";
                    break;
                case "8":
                    strRet = "Rotate 270 CW";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetInkSet
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetInkSet(String inkSet)
        {
            // Codes 1 and 2 only; other values pass through.
            String strRet = inkSet;
            switch (inkSet)
            {
                case "1":
                    strRet = "CMYK";
                    break;
                case "2":
                    strRet = "Not CMYK";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetGrayResponseUnit
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGrayResponseUnit(String responceUnit)
        {
            // Returns the unit as a number string rather than a word, for example "3" gives
            // "0.0001" and "5" gives "1e-06".
            String strRet = responceUnit;
            switch (responceUnit)
            {
                case "1":
                    strRet = "0.1";
                    break;
                case "2":
                    strRet = "0.00";
                    break;
                case "3":
                    strRet = "0.0001";
                    break;
                case "4":
                    strRet = "1e-05";
                    break;
                case "5":
                    strRet = "1e-06";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetFillOrder
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFillOrder(String order)
        {
            // Codes 1 and 2 have labels. The finally block only clears the local parameter, so the
            // returned strRet is unaffected.
            String strRet = order;
            try
            {
                switch (order)
                {
                    case "1":
                        strRet = "Normal";
                        break;
                    case "2":
                        strRet = "Reserved";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFillOrder", ex); }
            finally {
                order = null;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetSensingMethod
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSensingMethod(String sensing)
        {
            // Switches on strRet, which still equals the input at that point; codes 1 to 8 get
            // labels.
            string strRet = sensing;
            try
            {
                switch (strRet)
                {
                    case "1":
                        strRet = "Monochrome area";
                        break;
                    case "2":
                        strRet = "One-chip color area";
                        break;
                    case "3":
                        strRet = "Two-chip color area";
                        break;
                    case "4":
                        strRet = "Three-chip color area";
                        break;
                    case "5":
                        strRet = "Color sequential area";
                        break;
                    case "6":
                        strRet = "Monochrome linear";
                        break;
                    case "7":
                        strRet = "Trilinear";
                        break;
                    case "8":
                        strRet = "Color sequential linear";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSensingMethod", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetCompression
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetCompression(String compression)
        {
            // An unknown code is returned as its number, for example "11" stays "11". Codes "7"
            // and "99" both give "JPEG", and "5" gives "LZW".
            String strRet = compression;
            try
            {
                switch (strRet)
                {
                    case "1":
                        strRet = "Uncompressed";
                        break;
                    case "2":
                        strRet = "CCITT 1D";
                        break;
                    case "3":
                        strRet = "T4/Group 3 Fax";
                        break;
                    case "4":
                        strRet = "T6/Group 4 Fax";
                        break;
                    case "5":
                        strRet = "LZW";
                        break;
                    case "6":
                        strRet = "JPEG (old-style)";
                        break;
                    case "7":
                        strRet = "JPEG";
                        break;
                    case "8":
                        strRet = "Adobe Deflate";
                        break;
                    case "9":
                        strRet = "JBIG B&W";
                        break;
                    case "10":
                        strRet = "JBIG Color";
                        break;
                    case "99":
                        strRet = "JPEG";
                        break;
                    case "262":
                        strRet = "Kodak 262";
                        break;
                    case "32766":
                        strRet = "Next";
                        break;
                    case "32767":
                        strRet = "Sony ARW Compressed";
                        break;
                    case "32769":
                        strRet = "Packed RAW";
                        break;
                    case "32770":
                        strRet = "Samsung SRW Compressed";
                        break;
                    case "32771":
                        strRet = "CCIRLEW";
                        break;
                    case "32773":
                        strRet = "PackBits";
                        break;
                    case "32809":
                        strRet = "Thunderscan";
                        break;
                    case "32867":
                        strRet = "Kodak KDC Compressed";
                        break;
                    case "32895":
                        strRet = "IT8CTPAD";
                        break;
                    case "32896":
                        strRet = "IT8LW";
                        break;
                    case "32897":
                        strRet = "IT8MP";
                        break;
                    case "32898":
                        strRet = "IT8BL";
                        break;
                    case "32908":
                        strRet = "PixarFilm";
                        break;
                    case "32909":
                        strRet = "PixarLog";
                        break;
                    case "32946":
                        strRet = "Deflate";
                        break;
                    case "32947":
                        strRet = "DCS";
                        break;
                    case "34661":
                        strRet = "JBIG";
                        break;
                    case "34676":
                        strRet = "SGILog";
                        break;
                    case "34677":
                        strRet = "SGILog24";
                        break;
                    case "34712":
                        strRet = "JPEG 2000";
                        break;
                    case "34713":
                        strRet = "Nikon NEF Compressed";
                        break;
                    case "34715":
                        strRet = "JBIG2 TIFF FX";
                        break;
                    case "34718":
                        strRet = "Microsoft Document Imaging (MDI) Binary Level Codec";
                        break;
                    case "34719":
                        strRet = "Microsoft Document Imaging (MDI) Progressive Transform Codec";
                        break;
                    case "34720":
                        strRet = "Microsoft Document Imaging (MDI) Vector";
                        break;
                    case "34892":
                        strRet = "Lossy JPEG";
                        break;
                    case "65000":
                        strRet = "Kodak DCR Compressed";
                        break;
                    case "65535":
                        strRet = "Pentax PEF Compressed";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetCompression", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetFocalPlaneResolutionUnit
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFocalPlaneResolutionUnit(String ResoultionUnit)
        {
            // Codes 1 to 5 map to unit words such as "inches" or "cm"; other codes pass through.
            String strRet = ResoultionUnit;
            try
            {
                switch (ResoultionUnit)
                {
                    case "1":
                        strRet = "None";
                        break;
                    case "2":
                        strRet = "inches";
                        break;
                    case "3":
                        strRet = "cm";
                        break;
                    case "4":
                        strRet = "mm";
                        break;
                    case "5":
                        strRet = "um";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFocalPlaneResolutionUnit", ex); }
            finally
            {
                ResoultionUnit = null;
            }
            return strRet;
        }
        /// <summary>
        /// Property of GetGPSDifferential
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSDifferential(String differentialType)
        {
            // Codes 0 and 1 get labels; any other value is returned unchanged.
            String strRet = differentialType;
            try
            {
                switch (differentialType)
                {
                    case "0":
                        strRet = "Measurement without differential correction";
                        break;
                    case "1":
                        strRet = "Differential correction applied";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSDifferential", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetSubjectDistanceRange
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSubjectDistanceRange(String rangeType)
        {
            // The result is stored in SubjectDistance, the same property the rational distance tag
            // writes.
            String strRet = rangeType;
            try
            {
                switch (rangeType)
                {
                    case "0":
                        strRet = "Unknown";
                        break;
                    case "1":
                        strRet = "Macro";
                        break;
                    case "2":
                        strRet = "Close view";
                        break;
                    case "3":
                        strRet = "Distant view";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSubjectDistanceRange", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetSharpness
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSharpness(String SharpnessType)
        {
            // Codes 0 to 2 map to Normal, Soft and Hard; others pass through.
            String strRet = SharpnessType;
            try
            {
                switch (SharpnessType)
                {
                    case "0":
                        strRet = "Normal";
                        break;
                    case "1":
                        strRet = "Soft";
                        break;
                    case "2":
                        strRet = "Hard";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSharpness", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetSaturation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSaturation(String SaturationType)
        {
            // Codes 0 to 2 get labels; others pass through.
            String strRet = SaturationType;
            try
            {
                switch (SaturationType)
                {
                    case "0":
                        strRet = "Normal";
                        break;
                    case "1":
                        strRet = "Low saturation";
                        break;
                    case "2":
                        strRet = "High saturation";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSaturation", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetContrast
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetContrast(String ContrastType)
        {
            // Uses the same 0-to-2 labels as GetSharpness.
            String strRet = ContrastType;
            try
            {
                switch (ContrastType)
                {
                    case "0":
                        strRet = "Normal";
                        break;
                    case "1":
                        strRet = "Soft";
                        break;
                    case "2":
                        strRet = "Hard";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetContrast", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetSceneCaptureType
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSceneCaptureType(String type)
        {
            // Codes 0 to 3 get labels; others pass through.
            String strRet = type;
            try
            {
                switch (type)
                {
                    case "0":
                        strRet = "Standard";
                        break;
                    case "1":
                        strRet = "Landscape";
                        break;
                    case "2":
                        strRet = "Portrait";
                        break;
                    case "3":
                        strRet = "Night scene";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSceneCaptureType", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetGainControl
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGainControl(String controlType)
        {
            // Codes 0 to 4 get labels; others pass through.
            String strRet = controlType;
            try
            {
                switch (controlType)
                {
                    case "0":
                        strRet = "None";
                        break;
                    case "1":
                        strRet = "Low gain up";
                        break;
                    case "2":
                        strRet = "High gain up";
                        break;
                    case "3":
                        strRet = "Low gain down";
                        break;
                    case "4":
                        strRet = "High gain down";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGainControl", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetWhiteBalanceString
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetWhiteBalanceString(String WhiteBalance)
        {
            // Only codes 0 and 1 have labels.
            String strRet = WhiteBalance;
            try
            {
                switch (WhiteBalance)
                {
                    case "0":
                        strRet = "Auto white balance";
                        break;
                    case "1":
                        strRet = "Manual white balance";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetWhiteBalanceString", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetGPSStatus
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSStatus(String Status)
        {
            // Only the letters "A" and "V" have labels; other text is returned unchanged.
            String strRet = Status;
            try
            {
                switch (Status)
                {
                    case "A":
                        strRet = "Measurement is in progress";
                        break;
                    case "V":
                        strRet = "Measurement is Interoperability";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSStatus", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetExposureProgramString
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetExposureProgramString(String GetExposureProgram)
        {
            // ToString() on the input runs outside the try, so a null argument would throw to the
            // caller. The only caller passes the text of a boxed short, which is not null.
            String strRet = GetExposureProgram.ToString();
            try
            {
                switch (GetExposureProgram)
                {
                    case "0":
                        strRet = "Not defined";
                        break;
                    case "1":
                        strRet = "Manual";
                        break;
                    case "2":
                        strRet = "Normal program";
                        break;
                    case "3":
                        strRet = "Aperture Priority";
                        break;
                    case "4":
                        strRet = "Shutter Priority";
                        break;
                    case "5":
                        strRet = "Creative program";
                        break;
                    case "6":
                        strRet = "Action program";
                        break;
                    case "7":
                        strRet = "Portrait mode";
                        break;
                    case "8":
                        strRet = "Landscape mode";
                        break;
                    case "9":
                        strRet = "Blub";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetExposureProgramString", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of ConvertDecimalToHex
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal String ConvertDecimalToHex(int DecimalNum)
        {
            String strHexVal = null;
            String hexVal = null;
            try
            {
                // Zero needs its own branch because the loop below never runs for it; it yields
                // "0".
                if (DecimalNum == 0)
                {
                    hexVal = "0";
                }
                // Builds digits from least to most significant by prepending each one. For 26: 26
                // % 16 = 10 gives "A", then 1 % 16 = 1 gives "1", so the result is "1A". Output is
                // upper case with no prefix or padding. Negative input skips the loop and returns
                // null.
                while (DecimalNum > 0)
                {
                    // Remainders 10 to 15 become letters; 0 to 9 use their own decimal text.
                    int remainder = DecimalNum % 16;
                    switch (remainder.ToString())
                    {
                        case "10":
                            strHexVal = "A";
                            break;
                        case "11":
                            strHexVal = "B";
                            break;
                        case "12":
                            strHexVal = "C";
                            break;
                        case "13":
                            strHexVal = "D";
                            break;
                        case "14":
                            strHexVal = "E";
                            break;
                        case "15":
                            strHexVal = "F";
                            break;
                        default:
                            strHexVal = remainder.ToString();
                            break;
                    }
                    // Prepending keeps the most significant digit first; hexVal starts as null,
                    // which concatenation treats as an empty string.
                    hexVal = strHexVal + hexVal;
                    DecimalNum = DecimalNum / 16;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "ConvertDecimalToHex", ex); }

            return hexVal;
        }
        /// <summary>
        /// Property of GetYCbCrPositioningString
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetYCbCrPositioningString(String YCbCrPositioning)
        {
            // Calls ToString() outside the try like GetExposureProgramString; codes 1 and 2 get
            // labels.
            String strRet = YCbCrPositioning.ToString();
            try
            {
                switch (YCbCrPositioning)
                {
                    case "1":
                        strRet = "Centered";
                        break;
                    case "2":
                        strRet = "CoSited";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetYCbCrPositioningString", ex); }
            return strRet;
        }
        /// <summary>
        /// Property of GetMeteringModeString
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetMeteringModeString(String MeteringNum)
        {
            // Code 255 maps to "Other"; codes 7 to 254 and negatives pass through as text.
            String strMeeteringMode = MeteringNum.ToString();
            try
            {
                switch (MeteringNum)
                {
                    case "0":
                        strMeeteringMode = "Unknown";
                        break;
                    case "1":
                        strMeeteringMode = "Average";
                        break;
                    case "2":
                        strMeeteringMode = "CenterWeightedAverage";
                        break;
                    case "3":
                        strMeeteringMode = "Spot";
                        break;
                    case "4":
                        strMeeteringMode = "MultiSpot";
                        break;
                    case "5":
                        strMeeteringMode = "Pattern";
                        break;
                    case "6":
                        strMeeteringMode = "Partial";
                        break;
                    case "255":
                        strMeeteringMode = "Other";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetMeteringModeString", ex); }

            return strMeeteringMode;
        }
        /// <summary>
        /// Property of SetUndefinedProperValue
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetUndefinedProperValue(PropertyItem PropertyItem, ref ImageItem objImageItem)
        {
            object objValue = PropertyItem.Value;
            Byte[] undefinedByteArray = PropertyItem.Value;
            try
            {
                // Undefined tags have no fixed layout, so each case decides how to read the bytes.
                switch (PropertyItem.Id.ToString())
                {
                    case "36864":
                        // Version bytes are decoded as text with Encoding.Default, the platform's
                        // default encoding, so four character bytes become a four-character
                        // string.
                        objImageItem.ExifVersion = Encoding.Default.GetString(undefinedByteArray);
                        break;
                    case "37121":
                        objImageItem.ComponentsConfiguration = GetComponentsConfiguration(undefinedByteArray);
                        break;
                    case "37500":
                        // Stores only the length, for example a 512-byte note gives "EXIF
                        // UNDEFINED (512)"; the contents are not kept.
                        objImageItem.MakerNote = "EXIF UNDEFINED (" + undefinedByteArray.Length + ")";
                        break;
                    case "40960":
                        objImageItem.FlashpixVersion = Encoding.Default.GetString(undefinedByteArray);
                        break;
                    case "0":
                        // Tag 0 holds the GPS version; GetGPSVersion reads its first four bytes.
                        objImageItem.GPSVersion = GetGPSVersion(undefinedByteArray);
                        break;
                    case "41728":
                        // Only the first byte is looked up. An empty array throws, and the tag is
                        // logged and skipped.
                        objImageItem.FileSource = GetFileSource(undefinedByteArray[0].ToString());
                        break;
                    case "41729":
                        objImageItem.SceneType = GetSceneType(undefinedByteArray[0].ToString());
                        break;
                    case "37510":
                        // The whole array is decoded as text, including any bytes in front of the
                        // comment itself.
                        objImageItem.UserComment = Encoding.Default.GetString(undefinedByteArray);
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetProperValue", ex); }
            finally
            {
                PropertyItem = null;
            }
        }
        /// <summary>
        /// Property of GetSceneType
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSceneType(String sceneType)
        {
            // Only "1" gets a label; other values come back as the byte's number.
            string retScene = sceneType;
            try
            {
                switch (retScene)
                {
                    case "1":
                        retScene = "Directly photographed.";
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetSceneType", ex); }
            return retScene;
        }
        /// <summary>
        /// Property of GetFileSource
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFileSource(String Source)
        {
            // Codes 1 to 3 get labels. There is no try block, but a null input matches nothing and
            // returns null.
            string strFile = Source;
            switch (Source)
            {
                case "1":
                    strFile = "Film Scanner";
                    break;
                case "2":
                    strFile = "Reflection Print Scanner";
                    break;
                case "3":
                    strFile = "Digital Camera";
                    break;
            }
            Source = null;
            return strFile;
        }
        /// <summary>
        /// Property of GetGPSVersion
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetGPSVersion(Byte[] propValue)
        {
            int tmp;
            String strGPSVersion = null;
            try
            {
                // Each of the first four bytes goes through ConvertDecimalToHex, so {2, 2, 0, 0}
                // gives "(2, 2, 0, 0)" and a byte of 10 shows as "A". TryParse of a byte's decimal
                // text always succeeds.
                int.TryParse(propValue[0].ToString(), out tmp);
                strGPSVersion = strGPSVersion + "(" + ConvertDecimalToHex(tmp);
                // With fewer than four bytes, the next index throws. Because the string is
                // extended one step at a time, the partial text built so far, such as "(2, 2", is
                // what gets returned.
                int.TryParse(propValue[1].ToString(), out tmp);
                strGPSVersion = strGPSVersion + ", " + ConvertDecimalToHex(tmp);
                int.TryParse(propValue[2].ToString(), out tmp);
                strGPSVersion = strGPSVersion + ", " + ConvertDecimalToHex(tmp);
                int.TryParse(propValue[3].ToString(), out tmp);
                strGPSVersion = strGPSVersion + ", " + ConvertDecimalToHex(tmp) + ")";
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetGPSVersion", ex); }
            finally
            {
                propValue = null;
            }
            return strGPSVersion;
        }
        /// <summary>
        /// Property of GetComponentsConfiguration
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetComponentsConfiguration(Byte[] componentsConfig)
        {
            String strVal = null;
            try
            {
                // Only arrays whose first byte is 1 are decoded; otherwise the result is null. An
                // empty array throws and is logged, also giving null.
                if (componentsConfig[0] == 1)
                {
                    // Every byte, including the first, adds a comma and a name, and byte values
                    // above 6 add nothing. For example, {1, 2, 3, 0} builds ",Y,Cb,Cr,(0)".
                    for (int i = 0; i < componentsConfig.Length; i++)
                    {
                        switch (componentsConfig[i].ToString())
                        {
                            case "0":
                                strVal += ",(0)";
                                break;
                            case "1":
                                strVal += ",Y";
                                break;
                            case "2":
                                strVal += ",Cb";
                                break;
                            case "3":
                                strVal += ",Cr";
                                break;
                            case "4":
                                strVal += ",R";
                                break;
                            case "5":
                                strVal += ",G";
                                break;
                            case "6":
                                strVal += ",B";
                                break;
                            case "Other":
                                strVal += ",reserved";
                                break;
                        }
                    }
                    if (!string.IsNullOrEmpty(strVal))
                    {
                        // Trim removes the leading comma, leaving for example "Y,Cb,Cr,(0)".
                        strVal = strVal.Trim(',');
                    }
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetComponentsConfiguration", ex); }
            return strVal;
        }
        /// <summary>
        /// Property of GetFlashStatus
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFlashStatus(int FlashStatus)
        {
            String strFlashStatus = null;
            try
            {
                // Converts to upper-case hex and pads to four digits so the value can match the
                // table keys. For example, 25 becomes "19" then "0019" (Flash fired, auto mode),
                // and 0 becomes "0000".
                String hexVal = ConvertDecimalToHex(FlashStatus);
                // A negative input, which the signed 16-bit read can produce, gives null hex. That
                // skips the padding, and the switch on null goes to default.
                if (!string.IsNullOrEmpty(hexVal))
                {
                    hexVal = hexVal.PadLeft(4, '0');
                }
                switch (hexVal)
                {
                    case "0000":
                        strFlashStatus = "Flash did not fire";
                        break;
                    case "0001":
                        strFlashStatus = "Flash fired";
                        break;
                    case "0005":
                        strFlashStatus = "Strobe return light not detected";
                        break;
                    case "0007":
                        strFlashStatus = "Strobe return light detected";
                        break;
                    case "0009":
                        strFlashStatus = "Flash fired, compulsory flash mode";
                        break;
                    case "000D":
                        strFlashStatus = "Flash fired, compulsory flash mode, return light not detected";
                        break;
                    case "000F":
                        strFlashStatus = "Flash fired, compulsory flash mode, return light detected";
                        break;
                    case " 0010":
                        strFlashStatus = "Flash did not fire, compulsory flash mode";
                        break;
                    case "0018":
                        strFlashStatus = "Flash did not fire, auto mode";
                        break;
                    case "0019":
                        strFlashStatus = "Flash fired, auto mode";
                        break;
                    case "001D":
                        strFlashStatus = "Flash fired, auto mode, return light not detected";
                        break;
                    case "001F":
                        strFlashStatus = "Flash fired, auto mode, return light detected";
                        break;
                    case "0020":
                        strFlashStatus = "No flash function";
                        break;
                    case " 0041":
                        strFlashStatus = "Flash fired, red-eye reduction mode";
                        break;
                    case "0045":
                        strFlashStatus = "Flash fired, red-eye reduction mode, return light not detected";
                        break;
                    case "0047":
                        strFlashStatus = "Flash fired, red-eye reduction mode, return light detected";
                        break;
                    case "0049":
                        strFlashStatus = "Flash fired, compulsory flash mode, red-eye reduction mode";
                        break;
                    case "004D":
                        strFlashStatus = "Flash fired, compulsory flash mode, red-eye reduction mode, return light not detected";
                        break;
                    case "0000 ":
                        strFlashStatus = "Flash did not fire";
                        break;
                    case "004F":
                        strFlashStatus = "Flash fired, compulsory flash mode, red-eye reduction mode, return light detected";
                        break;
                    case "0059":
                        strFlashStatus = "Flash fired, auto mode, red-eye reduction mode";
                        break;
                    case "005D":
                        strFlashStatus = "Flash fired, auto mode, return light not detected, red-eye reduction mode";
                        break;
                    case "005F":
                        strFlashStatus = "Flash fired, auto mode, return light detected, red-eye reduction mode";
                        break;
                    default:
                        // Codes without a row fall back to the decimal number; for example, 2 pads
                        // to "0002", matches nothing, and returns "2".
                        strFlashStatus = FlashStatus.ToString();
                        break;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError("ImageItem", "GetFlashStatus", ex); }
            return strFlashStatus;
        }
        /// <summary>
        /// Property of IsNumber
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsNumber(PropertyTagId tagId)
        {
            // Enum.ToString gives the member name for a defined value and the number otherwise. So
            // this returns true only for ids with no named member, for example an undefined 1234
            // gives "1234". A negative undefined value returns false because of the minus sign.
            bool bRet = false;
            string strId = tagId.ToString();
            for (int i = 0; i < strId.Length; i++)
            {
                if (!char.IsDigit(strId[i]))
                {
                    return false;
                }
                // bRet turns true only after at least one digit has been checked, so an empty
                // string returns false.
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// Property of NumToEnum
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private T NumToEnum<T>(Int32 number)
        {
            // Enum.ToObject accepts any number, even one with no named member. T must be an enum
            // type, otherwise ArgumentException is thrown.
            return (T)Enum.ToObject(typeof(T), number);
        }

        /// <summary>
        /// Constructor of ImageItem
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageItem()
        {
            // Each instance creates its own logger here. Every catch block in the class uses it,
            // so it has to exist before any other member runs.
            m_objLogFile = new ExceptionLogger("");
            // Metadata strings start as null, which is what a property returns when its tag was
            // absent or could not be read.
            m_FocalPlaneYResolution = null;

            m_ISOSpeedRatings = null;

            m_FocalPlaneXResolution = null;

            m_FocalPlaneResolutionUnit = null;

            m_DateTime = null;

            m_Compression = null;

            m_ExposureProgram = null;

            m_FileSource = null;

            m_Flash = null;

            m_Artist = null;

            m_BitsPerSample = null;

            m_Copyright = null;

            m_CameraMake = null;

            m_CameraModel = null;

            m_Aperture = null;

            m_Brightness = null;

            m_ColorSpace = null;

            m_CompressedBitsPerPixel = null;

            m_ComponentConfiguration = null;

            m_DateTimeDigitized = null;

            m_SubSecTimeDigitized = null;

            m_DateTimeOriginal = null;

            m_SubSecTimeOriginal = null;

            m_SubSecTime = null;

            m_ExposureBiasValue = null;

            m_ExposureTime = null;

            m_FlashEngery = null;

            m_FocalLength = null;

            m_FlashpixVersion = null;

            m_LightSource = null;

            m_MakerNote = null;

            m_MaxApertureValue = null;

            m_MeteringMode = null;

            m_RelatedSoundFile = null;

            m_SceneType = null;

            m_SensingMethod = null;

            m_ShutterSpeedValue = null;

            m_SpectralSensitivity = null;

            m_SubjectDistance = null;

            m_SubjectLocation = null;

            m_UserComment = null;

            m_ExifVersion = null;

            m_ExtraSamples = null;

            m_FillOrder = null;

            m_GPSAltitude = null;

            m_GPSAltitudeRef = null;

            m_GPSDestBearing = null;

            m_GPSDestBearingRef = null;

            m_GPSDestDistance = null;

            m_GPSDestDistanceRef = null;

            m_GPSDestLatitude = null;

            m_GPSDestLatitudeRef = null;

            m_GPSDestLongitude = null;

            m_GPSDestLongitudeRef = null;

            m_GPSDOP = null;

            m_GPSMeasureMode = null;

            m_GPSStatus = null;

            m_GPSTimeStamp = null;

            m_GPSImgDirection = null;

            m_GPSImgDirectionRef = null;

            m_GpsLatitude = null;

            m_GPSLatitudeRef = null;

            m_GPSLongitude = null;

            m_GpsLongitudeRef = null;

            m_GPSMapDatum = null;

            m_GPSSpeed = null;

            m_GPSSpeedRef = null;

            m_GPSTrack = null;

            m_GPSTrackRef = null;

            m_GPSVersion = null;

            m_GrayResponseUnit = null;

            m_GPSDifferential = null;

            m_GPSDateStamp = null;

            m_HalftoneHints = null;

            m_HostComputer = null;

            m_ImageDescription = null;

           
            m_InkNames = null;

           
            m_InkSet = null;

          
            m_JPEGProc = null;

           
            m_JPEGRestartInterval = null;

          
            m_NewSubfileType = null;

            m_NumberOfInks = null;

           
            m_Orientation = null;

           
            m_PhotometricInterp = null;

          
            m_PlanarConfig = null;

           
            m_Predictor = null;

          
            m_ResolutionUnit = null;

           
            m_RowsPerStrip = null;

         
            m_SampleFormat = null;

         
            m_SamplesPerPixel = null;

           
            m_SMaxSampleValue = null;

          
            m_SMinSampleValue = null;

           
            m_SoftwareUsed = null;

          
            m_StripBytesCount = null;

        
            m_StripOffsets = null;

          
            m_SceneCaptureType = null;

            
            m_Sharpness = null;

         
            m_T4Option = null;

          
            m_T6Option = null;

           
            m_TargetPrinter = null;

           
            m_ThreshHolding = null;

          
            m_TileByteCounts = null;

          
            m_TileLength = null;

            
            m_TileOffset = null;

           
            m_TileWidth = null;

         
            m_TransferRange = null;

           
            m_YCbCrPositioning = null;

            m_ComponentsConfiguration = null;

            m_CustomRendered = null;

            m_WhiteBalance = null;
           
            m_GainControl = null;

           
            m_Contrast = null;

           
            m_Saturation = null;

            m_FNumber = null;

          
            m_Interop = null;
           
            m_IFD = null;
          
            m_PixelXDimension = null;
          
            m_ExposureIndex = null;
          
            m_PixelYDimension = null;
          
            m_GpsIFD = null;
           
            // Sizes start at -1 so a missing tag can be told apart from a real zero read from the
            // image.
            m_CellHeight = -1;
          
            m_CellWidth = -1;
          
            m_ImageHeight = -1;
          
            m_ImageWidth = -1;
        }
    }
}
