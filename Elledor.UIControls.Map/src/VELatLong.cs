/*
 * Represents a geographic point stored as signed latitude and longitude in arc-seconds, with
 * cached degree, minute, second and thousandths parts for each axis. Setting either decimal-degree
 * property recomputes both axes' cached parts through GetDMST, while SetDMST writes the totals and
 * the parts together. GetD, GetDM, GetDMS and GetDMST derive other splits from the stored totals.
 * Distance gives the great-circle separation between two points.
 */
using System;
using System.Runtime.InteropServices;

namespace Elledor.UIControls.Map
{
    [ComVisible(true)]
    public class VELatLong
    {
        /// <summary>
        /// The hemisphere flags start as north and east, matching the zero coordinate of a fresh
        /// instance.
        /// </summary>
        private Boolean latNorth = true;
        private Boolean longEast = true;

        /// <summary>
        /// Arc-seconds are held as Single, so only about seven significant digits survive; for
        /// example, 45.5 degrees is stored as 163800.
        /// </summary>
        private Single latitude;
        private Single longitude;

        private Single latDeg;
        private Single latMin;
        private Single latSec;
        private Single latSecThous;

        private Single longDeg;
        private Single longMin;
        private Single longSec;
        private Single longSecThous;

        public VELatLong()
        {
        }

        public VELatLong(double latitude, double longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        /// <summary>
        /// Expects "lat,long" in decimal degrees. Empty pieces between commas are dropped and
        /// parsing follows the current culture. Any failure (null text, a single value, a bad
        /// number) is swallowed, leaving whatever was assigned before it, for example a parsed
        /// latitude with the longitude still 0.
        /// </summary>
        public VELatLong(string coordinateString)
        {
            try
            {
                var s = coordinateString.Split(
                  new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries
                );

                Latitude = System.Convert.ToDouble(s[0]);
                Longitude = System.Convert.ToDouble(s[1]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A real point at exactly 0,0 also counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return (Latitude == 0) && (Longitude == 0);
        }

        public double Latitude
        {
            get { return latitude / 3600f; }
            set
            {
                latitude = (Single)(value * 3600.0);

                // Both axes are re-split because GetDMST writes all ten parts at once. It runs
                // after the total is stored so that the parts match the new value.
                GetDMST(
                  out latDeg, out latMin, out latSec, out latSecThous, out latNorth,
                  out longDeg, out longMin, out longSec, out longSecThous, out longEast
                );
            }
        }

        public double Longitude
        {
            get { return longitude / 3600f; }
            set
            {
                longitude = (Single)(value * 3600.0);

                GetDMST(
                  out latDeg, out latMin, out latSec, out latSecThous, out latNorth,
                  out longDeg, out longMin, out longSec, out longSecThous, out longEast
                );
            }
        }

        public Boolean LatNorth { get { return this.latNorth; } }
        public Single LatDeg { get { return this.latDeg; } }
        public Single LatMin { get { return this.latMin; } }
        public Single LatSec { get { return this.latSec; } }
        public Single LatSecThous { get { return this.latSecThous; } }

        public Boolean LongEast { get { return this.longEast; } }
        public Single LongDeg { get { return this.longDeg; } }
        public Single LongMin { get { return this.longMin; } }
        public Single LongSec { get { return this.longSec; } }
        public Single LongSecThous { get { return this.longSecThous; } }


        public void SetDMST(Single latDeg, Single latMin, Single latSec, Single latSecThous, Boolean north,
            Single lonDeg, Single lonMin, Single lonSec, Single lonSecThous, Boolean east)
        {
            // If any component equals -32768, the whole point is reset to 0,0 with the north and
            // east flags set, instead of being stored.
            if (latDeg == -32768 || latMin == -32768 || latSec == -32768 || latSecThous == -32768 ||
              lonDeg == -32768 || lonMin == -32768 || lonSec == -32768 || lonSecThous == -32768)
            {

                this.latitude = 0;
                this.longitude = 0;

                this.latDeg = 0;
                this.latMin = 0;
                this.latSec = 0;
                this.latSecThous = 0;
                this.latNorth = true;

                this.longDeg = 0;
                this.longMin = 0;
                this.longSec = 0;
                this.longSecThous = 0;
                this.longEast = true;
            }
            else
            {
                // Total arc-seconds equal deg*3600 + min*60 + sec + thous/1000, negated for south
                // or west. For example, 40, 26, 46, 500 north gives 144000 + 1560 + 46 + 0.5 =
                // 145606.5.
                this.latitude = (latDeg * 3600 + latMin * 60 + latSec + latSecThous / 1000f) * (north ? 1 : -1);
                this.longitude = (lonDeg * 3600 + lonMin * 60 + lonSec + lonSecThous / 1000f) * (east ? 1 : -1);

                // The parts are cached exactly as passed rather than recomputed from the total, so
                // the getters echo the caller's values, such as 75 minutes.
                this.latDeg = latDeg;
                this.latMin = latMin;
                this.latSec = latSec;
                this.latSecThous = latSecThous;
                this.latNorth = north;

                this.longDeg = lonDeg;
                this.longMin = lonMin;
                this.longSec = lonSec;
                this.longSecThous = lonSecThous;
                this.longEast = east;
            }
        }

        public void GetD(out Single latDeg, out Single lonDeg)
        {
            latDeg = latitude / 3600f;
            lonDeg = longitude / 3600f;
        }

        /// <summary>
        /// The hemisphere comes from the sign, with zero counting as north or east. Whole degrees
        /// are truncated and the remainder becomes fractional minutes; for example, 145606.5
        /// arc-seconds gives 40 and 1606.5 / 60 = 26.775.
        /// </summary>
        public void GetDM(out Single latDeg, out Single latMin, out Boolean north,
          out Single lonDeg, out Single lonMin, out Boolean east)
        {
            north = latitude >= 0;
            Double lat = Math.Abs(latitude);

            latDeg = (Single)(Math.Truncate(lat / 3600.0));
            latMin = (Single)(lat - (latDeg * 3600.0)) / 60f;

            east = longitude >= 0;
            Double lon = Math.Abs(longitude);

            lonDeg = (Single)(Math.Truncate(lon / 3600.0));
            lonMin = (Single)(lon - (lonDeg * 3600.0)) / 60f;
        }

        /// <summary>
        /// Same split, but minutes are truncated and the seconds keep the fraction; for example,
        /// 145606.5 gives 40, 26 and 46.5.
        /// </summary>
        public void GetDMS(out Single latDeg, out Single latMin, out Single latSec, out Boolean north,
          out Single lonDeg, out Single lonMin, out Single lonSec, out Boolean east)
        {
            north = latitude >= 0;
            Double lat = Math.Abs(latitude);

            latDeg = (Single)Math.Truncate(lat / 3600.0);
            lat -= latDeg * 3600.0;

            latMin = (Single)Math.Truncate(lat / 60.0);
            latSec = (Single)(lat - (latMin * 60.0));

            east = longitude >= 0;
            double lon = Math.Abs(longitude);

            lonDeg = (Single)Math.Truncate(lon / 3600.0);
            lon -= lonDeg * 3600.0;

            lonMin = (Single)Math.Truncate(lon / 60.0);
            lonSec = (Single)(lon - (lonMin * 60.0));
        }

        /// <summary>
        /// Also truncates the seconds and turns the leftover fraction into whole thousandths; for
        /// example, 145606.5 gives 40, 26, 46 and 500.
        /// </summary>
        public void GetDMST(out Single latDeg, out Single latMin, out Single latSec, out Single latSecThous, out Boolean north,
          out Single lonDeg, out Single lonMin, out Single lonSec, out Single lonSecThous, out Boolean east)
        {
            north = latitude >= 0;
            Double lat = Math.Abs(latitude);

            latDeg = (Single)Math.Truncate(lat / 3600.0);
            lat -= latDeg * 3600.0;

            latMin = (Single)Math.Truncate(lat / 60.0);
            lat -= latMin * 60.0;

            latSec = (Single)Math.Truncate(lat);
            lat -= latSec;

            latSecThous = (Single)Math.Truncate(lat * 1000.0);

            east = longitude >= 0;
            Double lon = Math.Abs(longitude);

            lonDeg = (Single)Math.Truncate(lon / 3600.0);
            lon -= lonDeg * 3600.0;

            lonMin = (Single)Math.Truncate(lon / 60.0);
            lon -= lonMin * 60.0;

            lonSec = (Single)Math.Truncate(lon);
            lon -= lonSec;

            lonSecThous = (Single)Math.Truncate(lon * 1000.0);
        }

        /// <summary>
        /// Uses the haversine formula. Degrees become radians via pi/180 and the central angle
        /// comes from the squared half-differences; it is then turned back into degrees and
        /// multiplied by 111120 per degree. Negating both longitudes leaves the result unchanged,
        /// since only their difference is used. For example, two points one degree apart on one
        /// meridian give 111120.
        /// </summary>
        public Single Distance(VELatLong other)
        {
            double longA = 0.017453292519943295 * -this.Longitude;
            double latA = 0.017453292519943295 * this.Latitude;
            double longB = 0.017453292519943295 * -other.Longitude;
            double latB = 0.017453292519943295 * other.Latitude;
            double centralAngle = 2.0 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin((latA - latB) / 2.0), 2.0) + (Math.Cos(latA) * Math.Cos(latB)) * Math.Pow(Math.Sin((longA - longB) / 2.0), 2.0)));
            return (float)((111120.0 * centralAngle) / 0.017453292519943295);
        }
    }
}
