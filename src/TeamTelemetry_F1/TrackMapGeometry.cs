using System;
using System.Collections.Generic;
using System.Globalization;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The arithmetic of the track maps (race track window, the tab window's track tab, widget 5),
    /// without WPF: the projection of a track point onto the canvas, the scale and origin that fit
    /// a whole track into a canvas, and the label rows of a track settings file.
    /// </summary>
    public static class TrackMapGeometry
    {
        /// <summary>
        /// Canvas position of the (rotated) track point x/z, the projection of Widget5.DrawRaceTrack:
        /// zx/zy is the canvas position of the world origin, scale the metres per pixel. Unflipped,
        /// x runs right and z down; flipped, the map is turned a quarter (z runs left, x down).
        /// The scaled value is truncated toward zero. Example: scale 5, origin (200, 150), x 120,
        /// z -40 gives (224, 142) unflipped and (208, 174) flipped.
        /// </summary>
        public static void ToScreen(double x, double z, bool flip, int zx, int zy, double scale, out int px, out int py)
        {
            if (!flip)
            {
                px = zx - (int)(x * -1 / scale);
                py = zy - (int)(z * -1 / scale);
            }
            else
            {
                px = zx + (int)(z * -1 / scale);
                py = zy - (int)(x * -1 / scale);
            }
        }

        /// <summary>
        /// Scale (metres per pixel) and origin that fit the track bounds into a width x height
        /// canvas with at least <paramref name="margin"/> pixels on each side, centred on the
        /// shorter axis (the fitting of TabWindow.DrawRaceTrackWindowRival). With flip the x range
        /// runs vertically and the z range horizontally. Returns false when the bounds are empty
        /// (no points or a single point).
        /// </summary>
        public static bool Fit(double minX, double maxX, double minZ, double maxZ, bool flip, double width, double height, double margin,
            out double scale, out int zx, out int zy)
        {
            scale = 0;
            zx = 0;
            zy = 0;
            double rangeX = maxX - minX;
            double rangeZ = maxZ - minZ;
            if (!(rangeX >= 0) || !(rangeZ >= 0) || (rangeX == 0 && rangeZ == 0))
            {
                return false;
            }

            // horizontal and vertical extent of the drawing
            double spanH = flip ? rangeZ : rangeX;
            double spanV = flip ? rangeX : rangeZ;
            double scaleH = spanH / Math.Max(1, width - margin * 2);
            double scaleV = spanV / Math.Max(1, height - margin * 2);
            scale = Math.Max(scaleH, scaleV);

            double marginH = Math.Max(margin, (width - spanH / scale) / 2);
            double marginV = Math.Max(margin, (height - spanV / scale) / 2);

            if (!flip)
            {
                // the smallest x lands on the left margin, the smallest z on the top margin
                zx = (int)(-minX / scale + marginH);
                zy = (int)(-minZ / scale + marginV);
            }
            else
            {
                // z runs leftwards, so the largest z lands on the left margin
                zx = (int)(maxZ / scale + marginH);
                zy = (int)(-minX / scale + marginV);
            }
            return true;
        }

        /// <summary>
        /// The label rows of a track settings file (RaceTrack "Save Track-Settings"): every line
        /// after the "TrackDescription" key is "position;text;alignment;x offset;y offset", the
        /// offsets written with invariant culture. Lines that are empty, start with "!" or do not
        /// parse are skipped.
        /// </summary>
        public static List<RaceTrackDescription> ParseDescriptions(IEnumerable<string> lines)
        {
            var result = new List<RaceTrackDescription>();
            bool inDescriptions = false;
            foreach (string line in lines)
            {
                if (line == null)
                {
                    continue;
                }

                string[] values = line.Split(';');
                if (!inDescriptions)
                {
                    inDescriptions = values[0].Trim() == "TrackDescription";
                    continue;
                }

                if (values.Length < 5 || line.StartsWith("!", StringComparison.Ordinal))
                {
                    continue;
                }

                if (!int.TryParse(values[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int pos)
                    || !double.TryParse(values[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double offsetX)
                    || !double.TryParse(values[4].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double offsetY))
                {
                    continue;
                }

                result.Add(new RaceTrackDescription
                {
                    descPos = pos,
                    descText = values[1],
                    descAllignment = values[2].Trim(),
                    descOffsetX = offsetX,
                    descOffsetY = offsetY,
                });
            }
            return result;
        }
    }
}
