using System;
using System.Text;

namespace Elledor.Smartcard
{
    /// <summary>
    /// Parses a facial image record: a 14-byte header followed by face data, walked with one shared
    /// cursor that each read advances.
    /// </summary>
    public class PIVFacesFormat
    {
        // Offset  Size    Name                    Description

        // 0       4       Format identifier       Ascii representation of "FAC<NULL>"
        private byte[] _formatIdentifier;
        // 4       4       Version number          ASCII representation of "010<NULL>"
        private byte[] _versionNumber;
        // 8       4       Record Length
        private byte[] _recordLength;                       // lenth of entire frontal image record
        // 12      2       Number of faces
        private byte[] _numberOfFaces;                      // number of facial images

        private FacialData[] _facialData;

        public PIVFacesFormat(byte[] bytes)
        {
            Parse(bytes);
        }

        /// <summary>
        /// Parses a facial image record
        /// </summary>
        /// <param name="bytes"></param>
        private void Parse(byte[] bytes)
        {
            int pos = 0;

            // Order matters here because every read advances pos, so these calls must follow the
            // byte layout above; reordering them shifts every later field.
            CopyBytes(bytes, ref _formatIdentifier, ref pos, 4);
            CopyBytes(bytes, ref _versionNumber, ref pos, 4);
            CopyBytes(bytes, ref _recordLength, ref pos, 4);
            CopyBytes(bytes, ref _numberOfFaces, ref pos, 2);

            // Only one face block is read, starting at offset 14, whatever _numberOfFaces holds.
            _facialData = new FacialData[1];
            FacialData fd = new FacialData(bytes, ref pos);
            _facialData[0] = fd;
        }

        /// <summary>
        /// Writes image binary to file
        /// </summary>
        /// <param name="file">Filename of of image</param>
        public void Write(string file)
        {
            // FileMode.Create replaces any existing file. Only the first face's image bytes are
            // written, without the record headers.
            System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Create);
            fs.Write(_facialData[0].ImageData, 0, _facialData[0].ImageDataLen);
            fs.Flush();
            fs.Close();
        }
        /// <summary>
        /// Allocates a fresh array of length bytes taken from fromArray at offset and moves offset
        /// past them. A source that is too short throws IndexOutOfRangeException, and a negative
        /// length throws OverflowException at the allocation.
        /// </summary>
        internal static void CopyBytes(byte[] fromArray, ref byte[] toArray, ref int offset, int length)
        {
            toArray = new byte[length];
            for (int i = 0; i < length; i++)
            {
                toArray[i] = fromArray[i + offset];
            }
            offset += length;
        }
        internal static void CopyByte(byte[] fromArray, ref byte toByte, ref int offset)
        {
            toByte = fromArray[offset];
            offset += 1;
        }
        /// <summary>
        /// Returns a reversed copy and leaves the input untouched. It turns big-endian fields into
        /// the order BitConverter reads on a little-endian host.
        /// </summary>
        internal static byte[] ReverseBytes(byte[] bytes)
        {
            int length = bytes.Length;
            byte[] retVal = new byte[length];
            for (int i = 0; i < length; i++)
            {
                retVal[i] = bytes[length - i - 1];
            }

            return retVal;
        }

        /// <summary>
        /// One face block. Its length field counts the whole block, itself included: 20 fixed
        /// bytes, then 8 bytes per feature point, then 12 bytes of image information, then the
        /// image data.
        /// </summary>
        class FacialData
        {
            // Offset  Size    Name                    Description

            // 0       4       Face image block length
            private byte[] _faceImageBlockLength;               // Length of this face image block
            // 4       2       Number of feature points
            private byte[] _numberOfFeaturePoints;              // Number of Feature Points
            // 6       1       Gender
            private byte _gender;
            // 7       1       Eye color
            private byte _eyeColor;
            // 8       1       Hair color
            private byte _hairColor;
            // 9       3       Feature mask                        Bitmap mask for presence or absence of  components listed in the table below
            private byte[] _featureMask;
            // 12      2       Expression
            private byte[] _expression;
            // 14      3       Pose angle                          Precision: 1 degree, Range: +_180 degrees
            private byte[] _poseAngle;
            // 17      3       Pose angle certainty                Precision: 1 degree, Range: +_180 degrees
            private byte[] _poseAngleUncertianty;
            private byte[] _imageData;
            private int _imageDataLen;
            private FeaturePoint[] _featurePoints;
            // Offset  Size    Name                    Description
            private byte _faceImageType;                        // 0x02 = full frontal image
            private byte _imageDataType;                        // 0x00 = JPEG (default)
            // 4       2       Image width             Header field: 4
            private byte[] _width;
            // 6       2       Image height            Header Field: 5
            private byte[] _height;
            // 8       1       Image color space       0x00 = unspecified
            private byte _imageColorSpace;
            // 9       1       Source type             Header Field: 13
            private byte _sourceType;
            // 10      2       Device type             Header Field: 17
            private byte[] _deviceType;
            // 12      2       Quality                 Header Field: 33
            private byte[] _quality;

            internal FacialData(byte[] bytes, ref int ofs)
            {
                Parse(bytes, ref ofs);
            }

            internal byte[] ImageData
            {
                get { return this._imageData; }
            }
            internal int ImageDataLen
            {
                get { return this._imageDataLen; }
            }
            private void Parse(byte[] bytes, ref int ofs)
            {
                PIVFacesFormat.CopyBytes(bytes, ref _faceImageBlockLength, ref ofs, 4);
                // Bytes 00 00 03 E8 give 1000.
                int blockLen = BitConverter.ToInt32(ReverseBytes(_faceImageBlockLength), 0);
                PIVFacesFormat.CopyBytes(bytes, ref _numberOfFeaturePoints, ref ofs, 2);
                // This is read as signed 16-bit, so a count of 0x8000 or more turns negative and
                // the array allocation below throws.
                int nfp = BitConverter.ToInt16(ReverseBytes(_numberOfFeaturePoints), 0);
                PIVFacesFormat.CopyByte(bytes, ref _gender, ref ofs);
                PIVFacesFormat.CopyByte(bytes, ref _eyeColor, ref ofs);
                PIVFacesFormat.CopyByte(bytes, ref _hairColor, ref ofs);
                PIVFacesFormat.CopyBytes(bytes, ref _featureMask, ref ofs, 3);
                PIVFacesFormat.CopyBytes(bytes, ref _expression, ref ofs, 2);
                PIVFacesFormat.CopyBytes(bytes, ref _poseAngle, ref ofs, 3);
                PIVFacesFormat.CopyBytes(bytes, ref _poseAngleUncertianty, ref ofs, 3);

                // Feature points sit between the fixed fields and the image information, so they
                // must be read here for the offsets after them to line up.
                _featurePoints = new FeaturePoint[nfp];
                for (int i = 0; i < nfp; i++)
                {
                    FeaturePoint fp = new FeaturePoint(bytes, ref ofs);
                    _featurePoints[i] = fp;
                }

                PIVFacesFormat.CopyByte(bytes, ref _faceImageType, ref ofs);
                PIVFacesFormat.CopyByte(bytes, ref _imageDataType, ref ofs);
                PIVFacesFormat.CopyBytes(bytes, ref _width, ref ofs, 2); // Header Field 4
                PIVFacesFormat.CopyBytes(bytes, ref _height, ref ofs, 2); // header field 5
                PIVFacesFormat.CopyByte(bytes, ref _imageColorSpace, ref ofs);
                PIVFacesFormat.CopyByte(bytes, ref _sourceType, ref ofs);
                PIVFacesFormat.CopyBytes(bytes, ref _deviceType, ref ofs, 2);
                PIVFacesFormat.CopyBytes(bytes, ref _quality, ref ofs, 2);

                // 32 is the 20 fixed bytes plus the 12 image-information bytes. A blockLen of 1000
                // with 2 feature points leaves 1000 - (16 + 32) = 952 image bytes. A block length
                // smaller than that total gives a negative length, and the copy throws.
                _imageDataLen = blockLen - ((nfp * 8) + 32);
                PIVFacesFormat.CopyBytes(bytes, ref _imageData, ref ofs, _imageDataLen);
            }
        }

        /// <summary>
        /// One 8-byte feature point entry; its size matches the nfp * 8 term in FacialData.Parse.
        /// </summary>
        class FeaturePoint
        {
            // Offset  Size    Name                    Description
            // 0        1      Feature point type      0x02 = face recognition mask
            private byte _featureType;
            // 1        1      Feature point           See table below
            private byte _featurePoint;
            // 2        2      Horizontal position
            private byte[] _horizontalPosition;
            // 4        2      Vertical position
            private byte[] _verticalPosition;
            private byte[] _reserved;

            internal FeaturePoint(byte[] bytes, ref int ofs)
            {
                Parse(bytes, ref ofs);
            }

            private void Parse(byte[] bytes, ref int ofs)
            {
                PIVFacesFormat.CopyByte(bytes, ref _featureType, ref ofs);
                PIVFacesFormat.CopyByte(bytes, ref _featurePoint, ref ofs);

                PIVFacesFormat.CopyBytes(bytes, ref _horizontalPosition, ref ofs, 2);
                PIVFacesFormat.CopyBytes(bytes, ref _verticalPosition, ref ofs, 2);
                PIVFacesFormat.CopyBytes(bytes, ref _reserved, ref ofs, 2);
            }
        }
    }
}
