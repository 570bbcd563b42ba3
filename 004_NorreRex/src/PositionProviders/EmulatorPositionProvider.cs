/*
 * Emulates a position source. start reads a start point, a mode and a maximum distance from
 * configuration, then runs a repeating timer whose ticks each compute a random new position that
 * getPosition returns. In "Shotgun" mode every point is scattered around the fixed start;
 * otherwise each step moves from the previous point, giving a random walk.
 */
using System;
using NorreRex.Application;
using NorreRex.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.PositionProviders.EventArguments;


namespace NorreRex.PositionProviders
{
    public class EmulatorPositionProvider : AbstractPositionProvider
    {
   
        private Position mInitialPosition;
        private Position mCurrentPosition;
        private string mEmulatorAction;
        private double mMaxDistance;

        private BiomeTimer mTimer;
        private Random mRandom;
      

        public override void start()
        {
            double latitude = Config.GetDoubleValue("GPSEmulatorStartLatitude");
            double longitude = Config.GetDoubleValue("GPSEmulatorStartLongitude");
            double elevation = Config.GetDoubleValue("GPSEmulatorStartElevation");

            mInitialPosition = new Position(latitude, longitude, elevation);


            mEmulatorAction = Config.GetSettingValue("GPSEmulatorAction");
            mMaxDistance = Config.GetDoubleValue("GPSEmulatorMaxDistance");

            // Ticks keep coming until stop disables the timer, and each tick replaces
            // mCurrentPosition.
            mTimer = new BiomeTimer() { Interval = 100, AutoReset = true };
            mTimer.Elapsed += new BiomeTimer.ElapsedHandler(mTimer_Elapsed);
            mTimer.Start();

            mRandom = new Random();
        }

        void mTimer_Elapsed(object sender)
        {
            HasFix = true;
            HasHadFix = true;

            Position lPreviousPosition;
            // Any action other than "Shotgun" takes the walk branch. That branch starts from the
            // last computed point instead of the configured start.
            if (mEmulatorAction == "Shotgun")
            {
                lPreviousPosition = mInitialPosition;
            }
            else
            {
                lPreviousPosition = mCurrentPosition;
            }

            // The bearing is a uniform value in [0, 360), and the distance is a uniform fraction
            // of mMaxDistance. For example, a draw of 0.5 with a maximum of 200 gives 100 meters.
            double bearingInRadns = mRandom.NextDouble() * 360;
            Distance distance = new Distance(mRandom.NextDouble() * mMaxDistance, DistanceUnits.Meters);
            mCurrentPosition = GPSHelper.TranslatePosition(lPreviousPosition, bearingInRadns, distance);
            mCurrentPosition.DataSource = PositionDataSource.Emulator;
            // Each of the three DOP values draws its own random number, so they usually differ
            // within one position.
            mCurrentPosition.VerticalDilutionOfPrecision = (double)getDOP(); 
            mCurrentPosition.PositionDilutionOfPrecision = (double)getDOP(); 
            mCurrentPosition.HorizontalDilutionOfPrecision = (double)getDOP(); 
            mCurrentPosition.UTCDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Picks a dilution-of-precision value from weighted bands. A draw below 0.1 gives 10–49,
        /// 0.1–0.2 gives 5–9, above 0.2 up to 0.8 gives 2–4, and the rest gives 1, since Next
        /// excludes its upper bound. For example, a draw of 0.5 yields 2, 3 or 4.
        /// </summary>
        private Int32 getDOP()
        {

            double randomNumber = mRandom.NextDouble();

            Int32 nextRandomNumber;

            if (randomNumber < 0.1)
            {
                nextRandomNumber = mRandom.Next(10, 50);
            }
            else
            {
                if ((randomNumber >= 0.1) && (randomNumber <= 0.2))
                {
                    nextRandomNumber = mRandom.Next(5, 10);
                }
                else
                {
                    if ((randomNumber >= 0.2) && (randomNumber <= 0.8))
                    {
                        nextRandomNumber = mRandom.Next(2, 5);
                    }
                    else
                    {
                        nextRandomNumber = 1;
                    }
                }
            }

            return nextRandomNumber;

        }

        public override void stop()
        {
            mTimer.Enabled = false;
        }

        public override string ProviderName
        {
            get { return "EmulatorPositionProvider"; }
        }


        /// <summary>
        /// The timeout is ignored, and the latest tick's position is returned without waiting.
        /// </summary>
        public override Position getPosition(Int32 timeout)
        {
            return mCurrentPosition;
        }

    }
}
