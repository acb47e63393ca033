/*
 * Parses the same binary detection layout as MoveProtectInfo but accepts only records whose first
 * byte is 0x17. It keeps a smaller set of fields: time, position, speed, G values, the ACC and
 * status flags, the protected-range frame position and the file name. The constructor runs
 * ReadData once and stores its result as IsInfoEnable, and every other field is read-only. A
 * record starting with 0xFF sets IsReadStopFlag and is still reported invalid.
 */
using System;
using System.Text;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    public class VrecMoveManagerInfo
    {
        private bool isInfoEnable;

        /// <summary>
        /// 保護情報
        /// </summary>
        public bool IsInfoEnable
        {
            get { return isInfoEnable; }
        }

        private bool isReadStopFlag;

        /// <summary>
        /// 記録終了フラグ
        /// </summary>
        public bool IsReadStopFlag {
            get { return isReadStopFlag; }
        }

        private byte detectType;

        /// <summary>
        /// 検知種別
        /// </summary>
        public byte DetectType
        {
            get { return detectType; }
        }

        private DateTime datetime;

        /// <summary>
        /// 日時
        /// </summary>
        public DateTime DateTime
        {
            get { return datetime; }
        }

        private UInt16 posWest;

        /// <summary>
        /// 西/東
        /// </summary>
        public UInt16 PosWest
        {
            get { return posWest; }
        }

        private UInt16 posSouth;

        /// <summary>
        /// 南/北
        /// </summary>
        public UInt16 PosSouth
        {
            get { return posSouth; }
        }

        private int longitude;

        /// <summary>
        /// 経度
        /// </summary>
        public int Longitude
        {
            get { return longitude; }
        }

        private int latitude;

        /// <summary>
        /// 緯度
        /// </summary>
        public int Latitude
        {
            get { return latitude; }
        }

        private double speed;

        /// <summary>
        /// 速度
        /// </summary>
        public double Speed
        {
            get { return speed; }
        }

        private double gX;

        /// <summary>
        /// G X軸
        /// </summary>
        public double GX
        {
            get { return gX; }
        }

        private double gY;

        /// <summary>
        /// G Y軸
        /// </summary>
        public double GY
        {
            get { return gY; }
        }

        private double gZ;

        /// <summary>
        /// G Z軸
        /// </summary>
        public double GZ
        {
            get { return gZ; }
        }

        /// <summary>
        /// ACC is true whenever bit 0x10 of the byte at offset 30 is set, for example 0x10 or 0x31.
        /// </summary>
        private int sw;

        /// <summary>
        /// ACC
        /// </summary>
        public bool ACC
        {
            get { return ((sw & 0x10) == 0x00) ? false : true; }
        }

        /// <summary>
        /// Byte from offset 31. GPS, GPS2 and PowerDown test 0x04, 0x02 and 0x01, so 0x06 makes
        /// both GPS flags true and PowerDown false.
        /// </summary>
        private int status;

        /// <summary>
        /// GPS
        /// </summary>
        public bool GPS
        {
            get { return ((status & 0x04) == 0x00) ? false : true; }
        }

        /// <summary>
        /// GPS2
        /// </summary>
        public bool GPS2
        {
            get { return ((status & 0x02) == 0x00) ? false : true; }
        }

        /// <summary>
        /// 電源断
        /// </summary>
        public bool PowerDown
        {
            get { return ((status & 0x01) == 0x00) ? false : true; }
        }

        #region 保護情報ファイル情報

        private UInt32 timeStamp;

        /// <summary>
        /// 保護範囲位置(コマ数)
        /// </summary>
        public UInt32 TimeStamp
        {
            get { return timeStamp; }
        }

        private String fileName;

        /// <summary>
        /// ファイル名
        /// </summary>
        public String FileName
        {
            get { return fileName; }
        }
        #endregion

        /// <summary>
        /// 味気ないコンストラクタ
        /// </summary>
        /// <param name="data">データ</param>
        public VrecMoveManagerInfo(byte[] data)
        {
            // IsInfoEnable ends up false for null, empty, end-marker or other non-0x17 records,
            // and for file names that FileUtil rejects.
            isInfoEnable = ReadData(data);
        }

        /// <summary>
        /// データ解析
        /// </summary>
        /// <param name="data">データ</param>
        private bool ReadData(byte[] data)
        {
            bool isResult = false;

            // This is tested before the empty check so that an end marker is flagged. The record
            // then falls through to a false result because 0xFF is not 0x17.
            if (data != null && data.Length != 0 && data[0] == 0xFF)
            {
                isReadStopFlag = true;
            }

            if (data == null || data.Length == 0)
                return false;

            // Types 0x10 and 0x20, which MoveProtectInfo accepts, are rejected here and leave all
            // fields at their defaults. Reads go up to offset 79, and a shorter array throws.
            if (data[0] == 0x17) //検知情報
            {
                //重要記録種別
                detectType = DataLibrary.Util.DataUtility.toByteBCD1(data, 0);
                //時刻
                datetime = DataLibrary.Util.DataUtility.toDateTime(data, 2);

                //経緯度
                if ((data[6] == 0xFF && data[7] == 0xFF && data[8] == 0xFF))
                {
                    // Only the longitude bytes decide validity, and on this path posWest and
                    // posSouth stay 0.
                    longitude = 0;//無効時0
                    latitude = 0;
                }
                else
                {
                    DataLibrary.MemoryCard.Location location = null;
                    int _longitude;
                    int _latitude;

                    // The top bit of each 3-byte value moves into the posWest or posSouth flag and
                    // is stripped from the magnitude, so 0x900000 sets posWest to 1 and leaves
                    // 0x100000.
                    if (0x800000 <= DataLibrary.Util.DataUtility.to3ByteInt32(data, 6))
                    {
                        posWest = 1;
                        _longitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 6) - 0x800000;
                    }
                    else
                    {
                        posWest = 0;
                        _longitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 6);
                    }

                    if (0x800000 <= DataLibrary.Util.DataUtility.to3ByteInt32(data, 9))
                    {
                        posSouth = 1;
                        _latitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 9) - 0x800000;
                    }
                    else
                    {
                        posSouth = 0;
                        _latitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 9);
                    }

                    // The converted coordinates are scaled by 100. Direction is carried only by
                    // posWest and posSouth.
                    location = DataLibrary.MemoryCard.MemoryCardUtil.ConvStringCoordW2J(_longitude, _latitude);
                    longitude = location.Longitude * 100;
                    latitude = location.Latitude * 100;
                }

                //速度
                speed = DataLibrary.Util.DataUtility.toUShort(data, 12) / 10.0;

                //G X軸
                UInt32 length = 2;
                byte[] gTmp = new byte[length];
                // Each axis turns two bytes into a dash-free hex string, so 0xFF 0x9C gives
                // "FF9C". That string is passed to ConvertToDecimalG, and the result is divided by
                // 1000.
                Array.Copy(data, 16, gTmp, 0, length);
                string toG = BitConverter.ToString(gTmp).Replace("-", "");
                gX = DataLibrary.Util.DataUtility.ConvertToDecimalG(toG) / 1000.0;

                //G Y軸
                Array.Copy(data, 18, gTmp, 0, length);
                toG = BitConverter.ToString(gTmp).Replace("-", "");
                gY = DataLibrary.Util.DataUtility.ConvertToDecimalG(toG) / 1000.0;

                //G Z軸
                Array.Copy(data, 20, gTmp, 0, length);
                toG = BitConverter.ToString(gTmp).Replace("-", "");
                // Only Z is offset by 1000 before scaling, so a converted 1000 reads as 0.0 and
                // 2000 as 1.0.
                gZ = (DataLibrary.Util.DataUtility.ConvertToDecimalG(toG) - 1000) / 1000.0;

                //sw
                sw = DataLibrary.Util.DataUtility.toByte(data, 30);

                // sw and status are kept as raw bytes, and only the flag getters decode them.
                status = DataLibrary.Util.DataUtility.toByte(data, 31);

                //保護範囲位置(コマ数)
                timeStamp = DataLibrary.Util.DataUtility.toUInt32(data, 40);

                //ファイル名
                fileName = Encoding.ASCII.GetString(data, 64, 16);

                // fileName holds the 16 ASCII bytes at offset 64. The record counts as valid only
                // if FileUtil extracts a non-empty trip name and a non-zero number from it.
                string tripName = FileUtil.GetTripName(fileName);
                int oiban = FileUtil.GetOiban(fileName);
                if (String.IsNullOrEmpty(tripName) || oiban == 0)
                {
					isResult = false;
                }
                else
                {
					isResult = true;
                }
            }

            return isResult;
        }

    }
}
