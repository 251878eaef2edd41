using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;


namespace TORTEZA.SysMessagingItems {
    /// <summary>
    /// ADDED - 0010422: Create Jpeg MetaData developed using System.Dawing.Image data.
    /// </summary>
    [Serializable]
    public class JpegImageProperties : ImageProperties {
        #region [ Internal Variables ]
        /// <summary>
        /// Apart from the two DateTime fields, every value is kept as a string exactly as it was
        /// set. This class never parses or checks any of them.
        /// </summary>
        private string _Title;
        private string _Subject;
        private string _Rating;
        private string _ISOSpeedRatings;
        private string _MeteringMode;
        private string _BrightnessValue;
        private string _Tags;
        private string _Comments;
        private string _Authors;
        private string _Copyright;

        /// <summary>
        /// With [Serializable], binary serialization stores these private fields by name. Renaming
        /// one breaks reading data serialized under the old name.
        /// </summary>
        private string _ImageID;
        private string _Compression;
        private string _ColorRepresentation;
        /// <summary>
        /// _SujectArea and _SubjectArea are separate fields behind separate properties; setting one
        /// leaves the other unchanged.
        /// </summary>
        private string _SujectArea;
        private string _ProgeamNote;
        private string _Make;
        private string _Orientation;
        /// <summary>
        /// XResolution and YResolution are held apart from the float HorizontalResolution and
        /// VerticalResolution of ImageProperties. Nothing keeps the pairs in step.
        /// </summary>
        private string _XResolution;
        private string _YResolution;
        private string _ResolutionUnit;
        private string _Software;
        private string _YCbCrPositioning;
        private string _GPSAltitude;
        private string _ExposureTime;
        private string _FNumber;
        private string _ExposureProgram;
        private string _Person;
        private string _ExifVersion;
        /// <summary>
        /// When unset, this holds DateTime.MinValue, not null. DateTaken in ImageProperties is a
        /// separate value.
        /// </summary>
        private DateTime _DateTimeOriginal;
        private string _DateTimeDigitized;
        private string _ComponentsConfiguration;
        private string _CompressedBitsPerPixel;
        private string _ImageDescription;
        private string _ShutterSpeedValue;
        private string _ApertureValue;
        private string _ExposureBiasValue;
        private string _MaxApertureValue;
        private string _LightSource;
        private string _Flash;
        private string _FocalLength;
        private string _MakerNote;
        private string _SubSecTime;
        private string _SubSecTimeOriginal;
        private string _SubSecTimeDigitized;
        private string _FlashpixVersion;
        private string _ColorSpace;
        /// <summary>
        /// PixelXDimension and PixelYDimension are strings held apart from the int Width and Height
        /// of the base class.
        /// </summary>
        private string _PixelXDimension;
        private string _PixelYDimension;
        private string _SensingMethod;
        private string _FileSource;
        private string _SceneType;
        private string _CFAPattern;
        private string _CustomRendered;
        private string _ExposureMode;
        private string _WhiteBalance;
        private string _DigitalZoomRatio;
        private string _FocalLengthIn35mmFilm;
        private string _SceneCaptureType;
        private string _UserComment;
        /// <summary>
        /// Same default as _DateTimeOriginal. DateTimeDigitized, by contrast, is a string and
        /// defaults to null.
        /// </summary>
        private DateTime _DateTime;
        private string _GainControl;
        private string _JPEGInterchangeFormat;
        private string _JPEGInterchangeFormatLength;
        private string _Contrast;
        private string _Saturation;
        private string _Sharpness;
        private string _SubjectDistanceRange;
        private string _GPSVersionID;
        /// <summary>
        /// Each GPS value and its ...Ref companion are separate strings; nothing here checks that
        /// both are set.
        /// </summary>
        private string _GPSLatitudeRef;
        private string _GPSLatitude;
        private string _GPSLongitudeRef;
        private string _GPSLongitude;
        private string _GPSAltitudeRef;
        private string _GPSTimeStamp;
        private string _GPSSpeed;
        private string _Model;
        private string _Artist;
        private string _GPSSpeedRef;
        private string _GPSImgDirectionRef;
        private string _GPSImgDirection;
        private string _GPSDestBearingRef;
        private string _GPSDestBearing;
        private string _GPSDateStamp;
        private string _SubjectArea;
        #endregion

        #region [ Constructor ]

        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public JpegImageProperties() : base() {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Gets / Sets the Title of the image in the format.
        /// </summary>
        public string Title {
            // NoInlining keeps the JIT from inlining this accessor, so every get and set stays a
            // real call with its own stack frame. Every member of this class carries the
            // attribute, and added properties follow the same pattern.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Title; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Title = value; }
        }


        /// <summary>
        /// Gets / Sets the Subject of the image in the format.
        /// </summary>
        public string Subject {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Subject; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Subject = value; }
        }


        /// <summary>
        /// Gets / Sets the Rating of the image in the format.
        /// </summary>
        public string Rating {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Rating; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Rating = value; }
        }


        /// <summary>
        /// Gets / Sets the ISOSpeedRatings of the image in the format.
        /// </summary>
        public string ISOSpeedRatings {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ISOSpeedRatings; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ISOSpeedRatings = value; }
        }


        /// <summary>
        /// Gets / Sets the MeteringMode of the image in the format.
        /// </summary>
        public string MeteringMode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._MeteringMode; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._MeteringMode = value; }
        }


        /// <summary>
        /// Gets / Sets the BrightnessValue of the image in the format.
        /// </summary>
        public string BrightnessValue {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._BrightnessValue; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._BrightnessValue = value; }
        }


        /// <summary>
        /// Gets / Sets the Tags of the image in the format.
        /// </summary>
        public string Tags {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Tags; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Tags = value; }
        }


        /// <summary>
        /// Gets / Sets the Comments of the image in the format.
        /// </summary>
        public string Comments {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Comments; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Comments = value; }
        }


        /// <summary>
        /// Gets / Sets the Authors of the image in the format.
        /// </summary>
        public string Authors {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Authors; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Authors = value; }
        }


        /// <summary>
        /// Gets / Sets the Copyright of the image in the format.
        /// </summary>
        public string Copyright {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Copyright; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Copyright = value; }
        }


        /// <summary>
        /// Gets / Sets the ImageID of the image in the format.
        /// </summary>
        public string ImageID {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ImageID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ImageID = value; }
        }


        /// <summary>
        /// Gets / Sets the Compression of the image in the format.
        /// </summary>
        public string Compression {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Compression; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Compression = value; }
        }


        /// <summary>
        /// Gets / Sets the ColorRepresentation of the image in the format.
        /// </summary>
        public string ColorRepresentation {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ColorRepresentation; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ColorRepresentation = value; }
        }


        /// <summary>
        /// Gets / Sets the SujectArea of the image in the format.
        /// </summary>
        public string SujectArea {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SujectArea; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SujectArea = value; }
        }


        /// <summary>
        /// Gets / Sets the ProgeamNote of the image in the format.
        /// </summary>
        public string ProgeamNote {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ProgeamNote; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ProgeamNote = value; }
        }


        /// <summary>
        /// Gets / Sets the Make of the image in the format.
        /// </summary>
        public string Make {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Make; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Make = value; }
        }


        /// <summary>
        /// Gets / Sets the Orientation of the image in the format.
        /// </summary>
        public string Orientation {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Orientation; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Orientation = value; }
        }


        /// <summary>
        /// Gets / Sets the XResolution of the image in the format.
        /// </summary>
        public string XResolution {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._XResolution; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._XResolution = value; }
        }


        /// <summary>
        /// Gets / Sets the YResolution of the image in the format.
        /// </summary>
        public string YResolution {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._YResolution; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._YResolution = value; }
        }


        /// <summary>
        /// Gets / Sets the ResolutionUnit of the image in the format.
        /// </summary>
        public string ResolutionUnit {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ResolutionUnit; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ResolutionUnit = value; }
        }


        /// <summary>
        /// Gets / Sets the Software of the image in the format.
        /// </summary>
        public string Software {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Software; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Software = value; }
        }


        /// <summary>
        /// Gets / Sets the YCbCrPositioning of the image in the format.
        /// </summary>
        public string YCbCrPositioning {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._YCbCrPositioning; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._YCbCrPositioning = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSAltitude of the image in the format.
        /// </summary>
        public string GPSAltitude {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSAltitude; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSAltitude = value; }
        }


        /// <summary>
        /// Gets / Sets the ExposureTime of the image in the format.
        /// </summary>
        public string ExposureTime {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ExposureTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ExposureTime = value; }
        }


        /// <summary>
        /// Gets / Sets the FNumber of the image in the format.
        /// </summary>
        public string FNumber {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._FNumber; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._FNumber = value; }
        }


        /// <summary>
        /// Gets / Sets the ExposureProgram of the image in the format.
        /// </summary>
        public string ExposureProgram {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ExposureProgram; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ExposureProgram = value; }
        }


        /// <summary>
        /// Gets / Sets the Person of the image in the format.
        /// </summary>
        public string Person {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Person; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Person = value; }
        }


        /// <summary>
        /// Gets / Sets the ExifVersion of the image in the format.
        /// </summary>
        public string ExifVersion {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ExifVersion; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ExifVersion = value; }
        }


        /// <summary>
        /// Gets / Sets the DateTimeOriginal of the image in the format.
        /// </summary>
        public DateTime DateTimeOriginal {
            // DateTimeOriginal is a DateTime while DateTimeDigitized is a string, so text meant
            // for this property has to be parsed by the caller first.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._DateTimeOriginal; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._DateTimeOriginal = value; }
        }


        /// <summary>
        /// Gets / Sets the DateTimeDigitized of the image in the format.
        /// </summary>
        public string DateTimeDigitized {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._DateTimeDigitized; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._DateTimeDigitized = value; }
        }


        /// <summary>
        /// Gets / Sets the ComponentsConfiguration of the image in the format.
        /// </summary>
        public string ComponentsConfiguration {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ComponentsConfiguration; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ComponentsConfiguration = value; }
        }


        /// <summary>
        /// Gets / Sets the CompressedBitsPerPixel of the image in the format.
        /// </summary>
        public string CompressedBitsPerPixel {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._CompressedBitsPerPixel; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._CompressedBitsPerPixel = value; }
        }


        /// <summary>
        /// Gets / Sets the ImageDescription of the image in the format.
        /// </summary>
        public string ImageDescription {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ImageDescription; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ImageDescription = value; }
        }


        /// <summary>
        /// Gets / Sets the ShutterSpeedValue of the image in the format.
        /// </summary>
        public string ShutterSpeedValue {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ShutterSpeedValue; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ShutterSpeedValue = value; }
        }


        /// <summary>
        /// Gets / Sets the ApertureValue of the image in the format.
        /// </summary>
        public string ApertureValue {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ApertureValue; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ApertureValue = value; }
        }


        /// <summary>
        /// Gets / Sets the ExposureBiasValue of the image in the format.
        /// </summary>
        public string ExposureBiasValue {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ExposureBiasValue; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ExposureBiasValue = value; }
        }


        /// <summary>
        /// Gets / Sets the MaxApertureValue of the image in the format.
        /// </summary>
        public string MaxApertureValue {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._MaxApertureValue; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._MaxApertureValue = value; }
        }


        /// <summary>
        /// Gets / Sets the LightSource of the image in the format.
        /// </summary>
        public string LightSource {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._LightSource; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._LightSource = value; }
        }


        /// <summary>
        /// Gets / Sets the Flash of the image in the format.
        /// </summary>
        public string Flash {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Flash; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Flash = value; }
        }


        /// <summary>
        /// Gets / Sets the FocalLength of the image in the format.
        /// </summary>
        public string FocalLength {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._FocalLength; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._FocalLength = value; }
        }


        /// <summary>
        /// Gets / Sets the MakerNote of the image in the format.
        /// </summary>
        public string MakerNote {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._MakerNote; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._MakerNote = value; }
        }


        /// <summary>
        /// Gets / Sets the SubSecTime of the image in the format.
        /// </summary>
        public string SubSecTime {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SubSecTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SubSecTime = value; }
        }


        /// <summary>
        /// Gets / Sets the SubSecTimeOriginal of the image in the format.
        /// </summary>
        public string SubSecTimeOriginal {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SubSecTimeOriginal; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SubSecTimeOriginal = value; }
        }


        /// <summary>
        /// Gets / Sets the SubSecTimeDigitized of the image in the format.
        /// </summary>
        public string SubSecTimeDigitized {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SubSecTimeDigitized; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SubSecTimeDigitized = value; }
        }


        /// <summary>
        /// Gets / Sets the FlashpixVersion of the image in the format.
        /// </summary>
        public string FlashpixVersion {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._FlashpixVersion; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._FlashpixVersion = value; }
        }


        /// <summary>
        /// Gets / Sets the ColorSpace of the image in the format.
        /// </summary>
        public string ColorSpace {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ColorSpace; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ColorSpace = value; }
        }


        /// <summary>
        /// Gets / Sets the PixelXDimension of the image in the format.
        /// </summary>
        public string PixelXDimension {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._PixelXDimension; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._PixelXDimension = value; }
        }


        /// <summary>
        /// Gets / Sets the PixelYDimension of the image in the format.
        /// </summary>
        public string PixelYDimension {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._PixelYDimension; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._PixelYDimension = value; }
        }


        /// <summary>
        /// Gets / Sets the SensingMethod of the image in the format.
        /// </summary>
        public string SensingMethod {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SensingMethod; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SensingMethod = value; }
        }


        /// <summary>
        /// Gets / Sets the FileSource of the image in the format.
        /// </summary>
        public string FileSource {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._FileSource; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._FileSource = value; }
        }


        /// <summary>
        /// Gets / Sets the SceneType of the image in the format.
        /// </summary>
        public string SceneType {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SceneType; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SceneType = value; }
        }


        /// <summary>
        /// Gets / Sets the CFAPattern of the image in the format.
        /// </summary>
        public string CFAPattern {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._CFAPattern; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._CFAPattern = value; }
        }


        /// <summary>
        /// Gets / Sets the CustomRendered of the image in the format.
        /// </summary>
        public string CustomRendered {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._CustomRendered; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._CustomRendered = value; }
        }


        /// <summary>
        /// Gets / Sets the ExposureMode of the image in the format.
        /// </summary>
        public string ExposureMode {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._ExposureMode; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._ExposureMode = value; }
        }


        /// <summary>
        /// Gets / Sets the WhiteBalance of the image in the format.
        /// </summary>
        public string WhiteBalance {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._WhiteBalance; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._WhiteBalance = value; }
        }


        /// <summary>
        /// Gets / Sets the DigitalZoomRatio of the image in the format.
        /// </summary>
        public string DigitalZoomRatio {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._DigitalZoomRatio; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._DigitalZoomRatio = value; }
        }


        /// <summary>
        /// Gets / Sets the FocalLengthIn35mmFilm of the image in the format.
        /// </summary>
        public string FocalLengthIn35mmFilm {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._FocalLengthIn35mmFilm; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._FocalLengthIn35mmFilm = value; }
        }


        /// <summary>
        /// Gets / Sets the SceneCaptureType of the image in the format.
        /// </summary>
        public string SceneCaptureType {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SceneCaptureType; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SceneCaptureType = value; }
        }


        /// <summary>
        /// Gets / Sets the UserComment of the image in the format.
        /// </summary>
        public string UserComment {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._UserComment; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._UserComment = value; }
        }


        /// <summary>
        /// Gets / Sets the DateTime of the image in the format.
        /// </summary>
        public DateTime DateTime {
            // Inside this class the name DateTime also names this property. In type positions,
            // such as the field declarations above, it still means System.DateTime.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._DateTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._DateTime = value; }
        }


        /// <summary>
        /// Gets / Sets the GainControl of the image in the format.
        /// </summary>
        public string GainControl {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GainControl; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GainControl = value; }
        }


        /// <summary>
        /// Gets / Sets the JPEGInterchangeFormat of the image in the format.
        /// </summary>
        public string JPEGInterchangeFormat {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._JPEGInterchangeFormat; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._JPEGInterchangeFormat = value; }
        }


        /// <summary>
        /// Gets / Sets the JPEGInterchangeFormatLength of the image in the format.
        /// </summary>
        public string JPEGInterchangeFormatLength {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._JPEGInterchangeFormatLength; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._JPEGInterchangeFormatLength = value; }
        }


        /// <summary>
        /// Gets / Sets the Contrast of the image in the format.
        /// </summary>
        public string Contrast {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Contrast; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Contrast = value; }
        }


        /// <summary>
        /// Gets / Sets the Saturation of the image in the format.
        /// </summary>
        public string Saturation {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Saturation; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Saturation = value; }
        }


        /// <summary>
        /// Gets / Sets the Sharpness of the image in the format.
        /// </summary>
        public string Sharpness {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Sharpness; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Sharpness = value; }
        }


        /// <summary>
        /// Gets / Sets the SubjectDistanceRange of the image in the format.
        /// </summary>
        public string SubjectDistanceRange {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SubjectDistanceRange; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SubjectDistanceRange = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSVersionID of the image in the format.
        /// </summary>
        public string GPSVersionID {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSVersionID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSVersionID = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSLatitudeRef of the image in the format.
        /// </summary>
        public string GPSLatitudeRef {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSLatitudeRef; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSLatitudeRef = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSLatitude of the image in the format.
        /// </summary>
        public string GPSLatitude {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSLatitude; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSLatitude = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSLongitudeRef of the image in the format.
        /// </summary>
        public string GPSLongitudeRef {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSLongitudeRef; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSLongitudeRef = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSLongitude of the image in the format.
        /// </summary>
        public string GPSLongitude {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSLongitude; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSLongitude = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSAltitudeRef of the image in the format.
        /// </summary>
        public string GPSAltitudeRef {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSAltitudeRef; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSAltitudeRef = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSTimeStamp of the image in the format.
        /// </summary>
        public string GPSTimeStamp {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSTimeStamp; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSTimeStamp = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSSpeed of the image in the format.
        /// </summary>
        public string GPSSpeed {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSSpeed; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSSpeed = value; }
        }


        /// <summary>
        /// Gets / Sets the Model of the image in the format.
        /// </summary>
        public string Model {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Model; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Model = value; }
        }


        /// <summary>
        /// Gets / Sets the Artist of the image in the format.
        /// </summary>
        public string Artist {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._Artist; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._Artist = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSSpeedRef of the image in the format.
        /// </summary>
        public string GPSSpeedRef {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSSpeedRef; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSSpeedRef = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSImgDirectionRef of the image in the format.
        /// </summary>
        public string GPSImgDirectionRef {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSImgDirectionRef; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSImgDirectionRef = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSImgDirection of the image in the format.
        /// </summary>
        public string GPSImgDirection {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSImgDirection; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSImgDirection = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSDestBearingRef of the image in the format.
        /// </summary>
        public string GPSDestBearingRef {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSDestBearingRef; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSDestBearingRef = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSDestBearing of the image in the format.
        /// </summary>
        public string GPSDestBearing {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSDestBearing; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSDestBearing = value; }
        }


        /// <summary>
        /// Gets / Sets the GPSDateStamp of the image in the format.
        /// </summary>
        public string GPSDateStamp {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._GPSDateStamp; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._GPSDateStamp = value; }
        }


        /// <summary>
        /// Gets / Sets the SubjectArea of the image in the format.
        /// </summary>
        public string SubjectArea {
            // Distinct from SujectArea, which has its own field and property.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this._SubjectArea; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this._SubjectArea = value; }
        }
        #endregion

        #region [ Implement Function ]


        /// <summary>
        /// Clone
        /// </summary>
        /// <param name="p_MetaDataProperties"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override bool Clone(object p_MetaDataProperties) {
            // Copies every field from another JpegImageProperties. A plain ImageProperties, null
            // or any other type ends in the type-mismatch exception, so the result is true or an
            // exception.
            try {
                if(p_MetaDataProperties is JpegImageProperties) {
                    JpegImageProperties jpegProperities = p_MetaDataProperties as JpegImageProperties;

                    // ImageProperties.Clone is not called; the base and image fields are repeated
                    // here. A field added to MetaDataProperties or ImageProperties has to be added
                    // to both Clone methods.
                    this.Extension = jpegProperities.Extension;
                    this.FileName = jpegProperities.FileName;
                    this.IsHidden = jpegProperities.IsHidden;
                    this.IsReadOnly = jpegProperities.IsReadOnly;
                    this.LastAccessTimeDate = jpegProperities.LastAccessTimeDate;
                    this.LastModifiedDate = jpegProperities.LastModifiedDate;
                    // Copied into a new dictionary so the two objects do not share it. A source
                    // without one leaves this object's dictionary as it was.
                    if(jpegProperities.m_ExtraProperty != null)
                        this.m_ExtraProperty = new Dictionary<string, string>(jpegProperities.m_ExtraProperty);
                    this.Size = jpegProperities.Size;
                    this.Attributes = jpegProperities.Attributes;
                    this.AttchmentType = jpegProperities.AttchmentType;
                    this.CreationDate = jpegProperities.CreationDate;

                    this.Width = jpegProperities.Width;
                    this.Height = jpegProperities.Height;
                    this.BitDepth = jpegProperities.BitDepth;
                    this.DateTaken = jpegProperities.DateTaken;
                    this.HorizontalResolution = jpegProperities.HorizontalResolution;
                    this.VerticalResolution = jpegProperities.VerticalResolution;
                    this.Resolution = jpegProperities.Resolution;
                    // No assignment depends on another, since each setter only stores its value,
                    // so the order of this list carries no meaning.
                    this.Title = jpegProperities.Title;
                    this.Subject = jpegProperities.Subject;
                    this.Rating = jpegProperities.Rating;
                    this.ISOSpeedRatings = jpegProperities.ISOSpeedRatings;
                    this.MeteringMode = jpegProperities.MeteringMode;
                    this.BrightnessValue = jpegProperities.BrightnessValue;
                    this.Tags = jpegProperities.Tags;
                    this.Comments = jpegProperities.Comments;
                    this.Authors = jpegProperities.Authors;
                    this.Copyright = jpegProperities.Copyright;
                    this.ImageID = jpegProperities.ImageID;
                    this.Compression = jpegProperities.Compression;
                    this.ColorRepresentation = jpegProperities.ColorRepresentation;
                    this.SujectArea = jpegProperities.SubjectArea;
                    this.ProgeamNote = jpegProperities.ProgeamNote;
                    this.Make = jpegProperities.Make;
                    this.Orientation = jpegProperities.Orientation;
                    this.XResolution = jpegProperities.XResolution;
                    this.YResolution = jpegProperities.YResolution;
                    this.ResolutionUnit = jpegProperities.ResolutionUnit;
                    this.Software = jpegProperities.Software;
                    this.YCbCrPositioning = jpegProperities.YCbCrPositioning;
                    this.GPSAltitude = jpegProperities.GPSAltitude;
                    this.ExposureTime = jpegProperities.ExposureTime;
                    this.FNumber = jpegProperities.FNumber;
                    this.ExposureProgram = jpegProperities.ExposureProgram;
                    this.Person = jpegProperities.Person;
                    this.ExifVersion = jpegProperities.ExifVersion;
                    // DateTime values are copied by value. The strings are shared by reference,
                    // and being immutable they cannot change under either object.
                    this.DateTimeOriginal = jpegProperities.DateTimeOriginal;
                    this.DateTimeDigitized = jpegProperities.DateTimeDigitized;
                    this.ComponentsConfiguration = jpegProperities.ComponentsConfiguration;
                    this.CompressedBitsPerPixel = jpegProperities.CompressedBitsPerPixel;
                    this.ImageDescription = jpegProperities.ImageDescription;
                    this.ShutterSpeedValue = jpegProperities.ShutterSpeedValue;
                    this.ApertureValue = jpegProperities.ApertureValue;
                    this.ExposureBiasValue = jpegProperities.ExposureBiasValue;
                    this.MaxApertureValue = jpegProperities.MaxApertureValue;

                    this.LightSource = jpegProperities.LightSource;
                    this.Flash = jpegProperities.Flash;

                    this.FocalLength = jpegProperities.FocalLength;
                    this.MakerNote = jpegProperities.MakerNote;
                    this.SubSecTime = jpegProperities.SubSecTime;
                    this.SubSecTimeOriginal = jpegProperities.SubSecTimeOriginal;
                    this.SubSecTimeDigitized = jpegProperities.SubSecTimeDigitized;
                    this.FlashpixVersion = jpegProperities.FlashpixVersion;
                    this.ColorSpace = jpegProperities.ColorSpace;
                    this.PixelXDimension = jpegProperities.PixelXDimension;
                    this.PixelYDimension = jpegProperities.PixelYDimension;
                    this.SensingMethod = jpegProperities.SensingMethod;
                    this.FileSource = jpegProperities.FileSource;
                    this.SceneType = jpegProperities.SceneType;
                    this.CFAPattern = jpegProperities.CFAPattern;
                    this.CustomRendered = jpegProperities.CustomRendered;
                    this.ExposureMode = jpegProperities.ExposureMode;
                    this.WhiteBalance = jpegProperities.WhiteBalance;
                    this.DigitalZoomRatio = jpegProperities.DigitalZoomRatio;
                    this.FocalLengthIn35mmFilm = jpegProperities.FocalLengthIn35mmFilm;
                    this.SceneCaptureType = jpegProperities.SceneCaptureType;
                    this.UserComment = jpegProperities.UserComment;
                    this.DateTime = jpegProperities.DateTime;
                    this.GainControl = jpegProperities.GainControl;
                    this.JPEGInterchangeFormat = jpegProperities.JPEGInterchangeFormat;
                    this.JPEGInterchangeFormatLength = jpegProperities.JPEGInterchangeFormatLength;
                    this.Contrast = jpegProperities.Contrast;
                    this.Saturation = jpegProperities.Saturation;
                    this.Sharpness = jpegProperities.Sharpness;
                    this.SubjectDistanceRange = jpegProperities.SubjectDistanceRange;
                    this.GPSVersionID = jpegProperities.GPSVersionID;

                    this.GPSLatitudeRef = jpegProperities.GPSLatitudeRef;
                    this.GPSLatitude = jpegProperities.GPSLatitude;
                    this.GPSLongitudeRef = jpegProperities.GPSLongitudeRef;
                    this.GPSLongitude = jpegProperities.GPSLongitude;

                    this.GPSAltitudeRef = jpegProperities.GPSAltitudeRef;
                    this.GPSTimeStamp = jpegProperities.GPSTimeStamp;
                    this.GPSSpeed = jpegProperities.GPSSpeed;
                    this.Model = jpegProperities.Model;
                    this.Artist = jpegProperities.Artist;
                    this.GPSSpeedRef = jpegProperities.GPSSpeedRef;
                    this.GPSImgDirectionRef = jpegProperities.GPSImgDirectionRef;
                    this.GPSImgDirection = jpegProperities.GPSImgDirection;
                    this.GPSDestBearingRef = jpegProperities.GPSDestBearingRef;
                    this.GPSDestBearing = jpegProperities.GPSDestBearing;
                    this.GPSDateStamp = jpegProperities.GPSDateStamp;
                    this.SubjectArea = jpegProperities.SubjectArea;

                } else
                    throw new Exception("metaDataProperties type is not matching.");
            } catch(Exception exc) {
                throw exc;
            }
            return true;
        }
        #endregion
    }
}
