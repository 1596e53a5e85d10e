/*
 * Reads and reorders photometric data held as a list of text lines. Every helper finds its section
 * from scratch by walking the list: the first line starting with TILT, then the 13 tokens of the
 * multiple use line, then the vertical angles, then the horizontal angles, then the value blocks
 * grouped by horizontal plane. GetTypeOfSymmetry classifies the data by its largest horizontal
 * angle. The RotateBy methods use that class to pick a reordering of the planes, keep every line
 * before the values unchanged, and hand a rebuilt list back through a ref parameter. The class
 * keeps no state between calls.
 */
using Monads;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Landeno.PhotometryTools.IES
    {
    public class PhotometricIESFunctions : IDisposable
        {
        /// <summary>
        /// The checks run from the widest range down, and the order matters: an angle of 300 is
        /// also above 90, so testing for &gt;90 first would put full-circle data into C0To180.
        /// Example: angles 0 to 345 give None, 0 to 180 give C0To180, 0 to 90 give
        /// C0To180AndC90To270, and a single angle gives Rotation. Angles that all stay at or below
        /// 45, or no angles at all, give Unknown. Only the integer part of each angle is compared.
        /// </summary>
        public static Symmetry GetTypeOfSymmetry(List<string> ldcLines)
            {
            var horizontalAngles = GetHorizontalAngles(ldcLines);
            if(IsSymmetryInAllPlanes(horizontalAngles))
                return Symmetry.Rotation;
            else
                if(IsNoSymmetry(horizontalAngles))
                return Symmetry.None;
            else
                    if(IsSymmetryAbout0To180(horizontalAngles))
                return Symmetry.C0To180;
            else
                        if(IsSymmetryInEachQuadrant(horizontalAngles))
                return Symmetry.C0To180AndC90To270;
            return Symmetry.Unknown;
            }

        /// <summary>
        /// True as soon as any angle's integer part exceeds 45. It is reached only after the &gt;90
        /// test has failed, so a true result means the largest integer part lies between 46 and 90.
        /// </summary>
        private static bool IsSymmetryInEachQuadrant(List<string> horizontalAngles)
            {
            int value;
            foreach(var angle in horizontalAngles)
                {
                // Unparsable angles become -1 and never pass the test; 45.9 is read as 45.
                ParseToInt32(angle,out value);
                if(value>45)
                    return true;
                }
            return false;
            }

        /// <summary>
        /// True when any angle's integer part exceeds 90; reached only when no angle is 270 or
        /// more.
        /// </summary>
        private static bool IsSymmetryAbout0To180(List<string> horizontalAngles)
            {
            int value;
            foreach(var angle in horizontalAngles)
                {
                ParseToInt32(angle,out value);
                if(value>90)
                    return true;
                }
            return false;
            }

        /// <summary>
        /// True when any angle's integer part is 270 or more, which GetTypeOfSymmetry maps to
        /// Symmetry.None.
        /// </summary>
        private static bool IsNoSymmetry(List<string> horizontalAngles)
            {
            int value;
            foreach(var angle in horizontalAngles)
                {
                ParseToInt32(angle,out value);
                if(value>=270)
                    return true;
                }
            return false;
            }

        /// <summary>
        /// A single horizontal angle gives Rotation. An empty angle list returns false here, falls
        /// through the range checks and ends as Unknown.
        /// </summary>
        private static bool IsSymmetryInAllPlanes(List<string> horizontalAngles)
            {
            if(horizontalAngles.Count==1)
                return true;
            else
                return false;
            }

        /// <summary>
        /// When the symmetry class has a 90° reordering, replaces ldcLines with a new list and
        /// returns true; for Rotation and Unknown the list is left untouched and false is returned.
        /// Quadrant data gets its planes in reverse order, C0To180 data is mirrored around its
        /// middle plane, and data with no symmetry has its planes shifted by one quadrant.
        /// </summary>
        public bool RotateBy90(ref List<string> ldcLines)
            {
            var symmetry = GetTypeOfSymmetry(ldcLines);
            switch(symmetry)
                {
                case Symmetry.Unknown:
                case Symmetry.Rotation: return false;
                case Symmetry.C0To180AndC90To270:
                    ldcLines = RotateBy90ForSymmetryInEachQuadrant(ldcLines);
                    return true;
                case Symmetry.C0To180:
                    // C0To180 data uses the same mirroring for a 90° and a 270° turn.
                    ldcLines = RotateBy90Or270ForSymmetryAbout0To180(ldcLines);
                    return true;
                case Symmetry.None:
                    ldcLines = RotateBy90ForNoSymmetry(ldcLines);
                    return true;
                default:
                    break;
                }
            return false;
            }

        /// <summary>
        /// Unlike the 90° and 270° variants, this leaves C0To180 data unchanged and returns false.
        /// Quadrant data comes back as the very same list, with true.
        /// </summary>
        public bool RotateBy180(ref List<string> ldcLines)
            {
            var symmetry = GetTypeOfSymmetry(ldcLines);
            switch(symmetry)
                {
                case Symmetry.Unknown:
                case Symmetry.Rotation: return false;
                case Symmetry.C0To180AndC90To270:
                    ldcLines = RotateBy180ForSymmetryInEachQuadrant(ldcLines);
                    return true;
                case Symmetry.C0To180:
                    break;
                case Symmetry.None:
                    ldcLines = RotateBy180ForNoSymmetry(ldcLines);
                    return true;
                default:
                    break;
                }
            return false;
            }

        /// <summary>
        /// Same dispatch as RotateBy90. The quadrant and C0To180 cases produce exactly the same
        /// lines as the 90° turn; only the no-symmetry case differs, shifting the planes by three
        /// quadrants.
        /// </summary>
        public bool RotateBy270(ref List<string> ldcLines)
            {
            var symmetry = GetTypeOfSymmetry(ldcLines);
            switch(symmetry)
                {
                case Symmetry.Unknown:
                case Symmetry.Rotation: return false;
                case Symmetry.C0To180AndC90To270:
                    ldcLines = RotateBy270ForSymmetryInEachQuadrant(ldcLines);
                    return true;
                case Symmetry.C0To180:
                    ldcLines = RotateBy90Or270ForSymmetryAbout0To180(ldcLines);
                    return true;
                case Symmetry.None:
                    ldcLines = RotateBy270ForNoSymmetry(ldcLines);
                    return true;
                default:
                    break;
                }
            return false;
            }

        /// <summary>
        /// Keeps every line before the values, then appends the planes from last to first. Each
        /// plane goes on one line, joined with single spaces whatever the file's delimiter is.
        /// Example: planes for 0°, 45° and 90° come out as the 90° plane, then the 45° plane, then
        /// the 0° plane.
        /// </summary>
        private List<string> RotateBy90ForSymmetryInEachQuadrant(List<string> ldcLines)
            {
            var basicIESLinesWithoutValues = GetBasicIESLinesWithoutValues(ldcLines);
            var reversedHorizontalAngleValues = ReverseHorizontalAngleValues(ldcLines);
            var mergedLdcLines =
                MergeBasicIESLinesAndHorizontalAngleValues(basicIESLinesWithoutValues,reversedHorizontalAngleValues);
            return mergedLdcLines;
            }

        /// <summary>
        /// Returns the input list itself: data symmetric about both the C0-C180 and C90-C270 planes
        /// looks the same after a half turn.
        /// </summary>
        private List<string> RotateBy180ForSymmetryInEachQuadrant(List<string> ldcLines)
            {
            return ldcLines;
            }

        /// <summary>
        /// Builds exactly the same lines as the 90° variant. With mirror symmetry in every
        /// quadrant, a quarter turn in either direction reverses the order of the planes from 0° to
        /// 90°.
        /// </summary>
        private List<string> RotateBy270ForSymmetryInEachQuadrant(List<string> ldcLines)
            {
            var basicIESLinesWithoutValues = GetBasicIESLinesWithoutValues(ldcLines);
            var reversedHorizontalAngleValues = ReverseHorizontalAngleValues(ldcLines);
            var mergedLdcLines =
                MergeBasicIESLinesAndHorizontalAngleValues(basicIESLinesWithoutValues,reversedHorizontalAngleValues);
            return mergedLdcLines;
            }

        /// <summary>
        /// Mirrors the value planes around the middle plane. The planes from the middle back to 0
        /// come first, then planes 1 up to the middle again. The angle lines are copied unchanged,
        /// and GetLdcValueLines writes each plane at eight values per line.
        /// </summary>
        private List<string> RotateBy90Or270ForSymmetryAbout0To180(List<string> ldcLines)
            {
            var originHorizontalAngleValues = GetHorizontalAngleValues(ldcLines);
            // Keys are output positions 0, 1, 2…, which GetLdcValueLines relies on to read the
            // planes in order.
            var newDictionary = new Dictionary<int,List<string>>();
            var newLdcLines = new List<string>();
            // No value planes gives null; a single plane returns the list unchanged, since there
            // is nothing to mirror.
            if(originHorizontalAngleValues==null||originHorizontalAngleValues.Count<1)
                return null;
            else
                    if(originHorizontalAngleValues.Count==1)
                {
                return ldcLines;
                }
            var position = 0;
            // First half: walks from the middle plane back to plane 0. Example with 5 planes:
            // indices 2,1,0.
            for(var i = originHorizontalAngleValues.Count/2;i>=0;i--)
                {

                newDictionary.Add(position,originHorizontalAngleValues[i]);
                position++;
                }
            // Second half: walks from plane 1 up to the middle plane again, so the turned half
            // has as many planes as the unchanged angle line names. With 5 planes: 2,1,0,1,2.
            for(var i = 1;i<=originHorizontalAngleValues.Count/2;i++)
                {
                newDictionary.Add(position,originHorizontalAngleValues[i]);
                position++;
                }
            var basicIESLinesWithoutValues = GetBasicIESLinesWithoutValues(ldcLines);
            // The header list is freshly built by GetBasicIESLinesWithoutValues, so appending the
            // values leaves ldcLines itself unmodified.
            newLdcLines = basicIESLinesWithoutValues;
            var values = GetLdcValueLines(newDictionary);
            newLdcLines.AddRange(values);
            return newLdcLines;
            }

        /// <summary>
        /// With one plane, adds key 1 pointing at the same list object as plane 0 and returns the
        /// input dictionary itself. With more planes, builds a new dictionary whose key 1 holds a
        /// plane extrapolated value by value from planes 0 and 1. Plane 1 must have at least as
        /// many values as plane 0, or the indexer throws. An empty dictionary yields null.
        /// </summary>
        private Dictionary<int,List<string>> AddInterpolationAngle(Dictionary<int,List<string>> horizontalAngleValues)
            {
            if(horizontalAngleValues.Count==1)
                {
                horizontalAngleValues.Add(1,horizontalAngleValues[0]);
                return horizontalAngleValues;
                }
            else
                    if(horizontalAngleValues.Count>1)
                {
                var newList = new List<string>();
                for(var i = 0;i<horizontalAngleValues[0].Count;i++)
                    {
                    var newValue = GetInterpolationAngleValue(horizontalAngleValues[0][i],horizontalAngleValues[1][i]);
                    newList.Add(newValue);
                    }
                var newHorizontalAngleValues = new Dictionary<int,List<string>>();
                if(horizontalAngleValues.TryGetValue(0,out var firstValuesList))
                    { }
                newHorizontalAngleValues.Add(0,firstValuesList);
                newHorizontalAngleValues.Add(1,newList);
                for(var i = 1;i<horizontalAngleValues.Count;i++)
                    {
                    if(horizontalAngleValues.TryGetValue(0,out var oldList))
                        { }
                    newHorizontalAngleValues.Add(i+1,oldList);
                    }
                return newHorizontalAngleValues;
                }
            return null;
            }

        /// <summary>
        /// Extrapolates one step past value1, away from value2, as 2·value1 − value2: 10 and 8 give
        /// 12. Unparsable input counts as 0. The result is printed in invariant culture with at
        /// most three decimals, so 1.23456 becomes 1.235.
        /// </summary>
        private string GetInterpolationAngleValue(string value1,string value2)
            {
            ParseToDouble(value1,out double double1);
            ParseToDouble(value2,out double double2);
            var newValue = double1-double2+double1;
            return newValue.ToString("#0.###",CultureInfo.InvariantCulture);
            }

        /// <summary>
        /// True for an odd number of planes: 5 planes give true, 4 give false.
        /// </summary>
        private bool IsInterpolationAngleNecessary(Dictionary<int,List<string>> horizontalAngleValues)
            {
            if(horizontalAngleValues.Count%2!=0)
                {
                return true;
                }
            return false;
            }

        /// <summary>
        /// The three ForNoSymmetry wrappers only pass their angle on to RotateForNoSymmetry.
        /// </summary>
        private List<string> RotateBy90ForNoSymmetry(List<string> ldcLines)
            {
            return RotateForNoSymmetry(90,ldcLines);
            }

        private List<string> RotateBy180ForNoSymmetry(List<string> ldcLines)
            {
            return RotateForNoSymmetry(180,ldcLines);
            }

        private List<string> RotateBy270ForNoSymmetry(List<string> ldcLines)
            {
            return RotateForNoSymmetry(270,ldcLines);
            }

        /// <summary>
        /// Moves the first quadrant to the end: planes from index q onward come first, then planes
        /// 0 to q−1, where q is the count of horizontal angles of 270 or more. Example: 24 planes
        /// every 15° give q = 6, so the new order is planes 6..23 then 0..5, and the new 0° plane
        /// is the old 90° plane.
        /// </summary>
        private Dictionary<int,List<string>> GetValuesFor90ForNoSymmetry(List<string> ldcLines)
            {
            var numberOfValuesInQuadrant = GetNumberOfValuesOfEachQuadrant(ldcLines);
            var horizontalAngleValues = GetHorizontalAngleValues(ldcLines);
            var index = 0;
            var newValues = new Dictionary<int,List<string>>();
            List<string> values;
            for(var i = numberOfValuesInQuadrant;i<horizontalAngleValues.Count;i++)
                {
                values = horizontalAngleValues[i];
                newValues.Add(index,values);
                index++;
                }
            // The second bound keeps the loop inside the list if q exceeds the plane count.
            for(var i = 0;i<numberOfValuesInQuadrant&&i<horizontalAngleValues.Count;i++)
                {
                values = horizontalAngleValues[i];
                newValues.Add(index,values);
                index++;
                }
            return newValues;
            }

        /// <summary>
        /// Rotation by two quadrants: with 24 planes and q = 6 the order is planes 12..23 then
        /// 0..11, so the old 180° plane comes first.
        /// </summary>
        private Dictionary<int,List<string>> GetValuesFor180ForNoSymmetry(List<string> ldcLines)
            {
            var numberOfValuesInQuadrant = GetNumberOfValuesOfEachQuadrant(ldcLines);
            var horizontalAngleValues = GetHorizontalAngleValues(ldcLines);
            var index = 0;
            var newValues = new Dictionary<int,List<string>>();
            List<string> values;
            for(var i = numberOfValuesInQuadrant*2;i<horizontalAngleValues.Count;i++)
                {
                values = horizontalAngleValues[i];
                newValues.Add(index,values);
                index++;
                }
            for(var i = 0;i<numberOfValuesInQuadrant*2&&i<horizontalAngleValues.Count;i++)
                {
                values = horizontalAngleValues[i];
                newValues.Add(index,values);
                index++;
                }
            return newValues;
            }

        /// <summary>
        /// Rotation by three quadrants, done by moving the last quadrant to the front: with 24
        /// planes and q = 6 the order is planes 18..23 then 0..17, so the old 270° plane comes
        /// first.
        /// </summary>
        private Dictionary<int,List<string>> GetValuesFor270ForNoSymmetry(List<string> ldcLines)
            {
            var index = 0;
            var newValues = new Dictionary<int,List<string>>();
            List<string> values;
            var numberOfValuesInQuadrant = GetNumberOfValuesOfEachQuadrant(ldcLines);
            var horizontalAngleValues = GetHorizontalAngleValues(ldcLines);
            for(var i = horizontalAngleValues.Count-numberOfValuesInQuadrant;i<horizontalAngleValues.Count;i++)
                {
                values = horizontalAngleValues[i];
                newValues.Add(index,values);
                index++;
                }
            for(var i = 0;i<horizontalAngleValues.Count-numberOfValuesInQuadrant;i++)
                {
                values = horizontalAngleValues[i];
                newValues.Add(index,values);
                index++;
                }
            return newValues;
            }

        /// <summary>
        /// Picks the plane order for 90, 180 or 270 degrees; any other value returns an empty list
        /// rather than the input. Only the value lines are reordered. The angle lines and the
        /// counts in the multiple use line stay as they were.
        /// </summary>
        private List<string> RotateForNoSymmetry(int value,List<string> ldcLines)
            {
            Dictionary<int,List<string>> newValues = null;
            switch(value)
                {
                case 90:
                    newValues = GetValuesFor90ForNoSymmetry(ldcLines);
                    break;
                case 180:
                    newValues = GetValuesFor180ForNoSymmetry(ldcLines);
                    break;
                case 270:
                    newValues = GetValuesFor270ForNoSymmetry(ldcLines);
                    break;
                default:
                    break;
                }

            if(newValues==null)
                {
                return new List<string>();
                }

            // The header is taken as a new list, so the returned lines are a fresh list and
            // ldcLines is not modified.
            var basicIESLinesWithoutValues = GetBasicIESLinesWithoutValues(ldcLines);
            var newLdcLines = basicIESLinesWithoutValues;
            var values = GetLdcValueLines(newValues);
            newLdcLines.AddRange(values);
            return newLdcLines;
            }

        /// <summary>
        /// Writes the planes in key order 0, 1, 2…, so the keys must run without gaps from 0 or the
        /// indexer throws KeyNotFoundException. Each plane starts a new line and is split into
        /// lines of at most eight space-separated values. A plane of 10 values gives a line of 8
        /// and a line of 2; a plane of 16 gives two full lines. An empty plane adds no line.
        /// </summary>
        private List<string> GetLdcValueLines(Dictionary<int,List<string>> newHorizontalAngleValues)
            {
            var newList = new List<string>();
            for(var j = 0;j<newHorizontalAngleValues.Count;j++)
                {
                var angleValues = newHorizontalAngleValues[j];
                var valueCounter = 0;
                var first = true;
                var line = string.Empty;
                var isAdditionalLineNecessary = false;
                for(var i = 0;i<angleValues.Count;i++)
                    {
                    if(first)
                        {
                        line = angleValues[i];
                        first = false;
                        isAdditionalLineNecessary = false;
                        }
                    else
                        {
                        line = line+' ';
                        line += angleValues[i];
                        }
                    // valueCounter reaches 7 as the eighth value is appended, which closes the
                    // line. The counter is not advanced on that step, so the next value starts
                    // counting again from 0.
                    if(valueCounter==7)
                        {
                        newList.Add(line);
                        first = true;
                        valueCounter = 0;
                        isAdditionalLineNecessary = true;
                        }
                    if(!isAdditionalLineNecessary)
                        valueCounter++;
                    }
                // When a plane's last value closed a full line, isAdditionalLineNecessary is still
                // true, which stops that line from being added a second time.
                if(!isAdditionalLineNecessary&&line!=string.Empty)
                    {
                    newList.Add(line);
                    }
                }
            return newList;
            }

        /// <summary>
        /// Counts horizontal angles whose integer part is 270 or more. For equally spaced planes
        /// from 0 to 345 in 15° steps this gives 6 (270, 285, 300, 315, 330, 345), the planes of
        /// one quadrant.
        /// </summary>
        private int GetNumberOfValuesOfEachQuadrant(List<string> ldcLines)
            {
            var angles = GetHorizontalAngles(ldcLines);
            var count = 0;
            foreach(var item in angles)
                {
                ParseToInt32(item,out int value);
                if(value<270)
                    continue;
                else
                    count++;
                }
            return count;

            }

        /// <summary>
        /// Concatenates into a new list, so neither input is modified.
        /// </summary>
        private List<string> MergeBasicIESLinesAndHorizontalAngleValues(List<string> basicIESLinesWithoutValues,
            List<string> reversedHorizontalAngleValues)
            {
            var summarizedList = new List<string>();
            summarizedList.AddRange(basicIESLinesWithoutValues);
            summarizedList.AddRange(reversedHorizontalAngleValues);
            return summarizedList;
            }

        /// <summary>
        /// Copies every line before the first value line, including the TILT section, the multiple
        /// use line and both angle lists. When the value start cannot be found (-1), the result is
        /// empty.
        /// </summary>
        private List<string> GetBasicIESLinesWithoutValues(List<string> ldcLines)
            {
            var startIndex = GetValuesStartIndex(ldcLines);
            var newLines = new List<string>();
            for(var i = 0;i<startIndex;i++)
                {
                var line = ldcLines[i];
                newLines.Add(line);
                }
            return newLines;
            }

        /// <summary>
        /// Emits one line per plane, from the last plane to the first, joining each plane's values
        /// with single spaces. A plane with no values makes values[j][0] throw.
        /// </summary>
        private List<string> ReverseHorizontalAngleValues(List<string> ldcLines)
            {
            var newLines = new List<string>();
            var values = GetHorizontalAngleValues(ldcLines);
            for(var j = values.Count-1;j>=0;j--)
                {
                var value = values[j][0];
                for(var i = 1;i<values[j].Count;i++)
                    {
                    value = value+" "+values[j][i];
                    }
                newLines.Add(value);
                }
            return newLines;
            }

        /// <summary>
        /// Enlarges the plane set by appending copies in reverse order. It then renumbers the
        /// horizontal angles from 0 using the spacing of the first two angles, updates the plane
        /// count in the multiple use line, and writes the values eight per line. Any exception
        /// returns false with an empty ldcLinesSolved, for example when a missing multiple use
        /// token makes its ToString call fail.
        /// </summary>
        bool SolveSymmetrie(List<string> ldcLines,out List<string> ldcLinesSolved)
            {
            ldcLinesSolved = new List<string>();
            try
                {
                var horizontalAngleValues = GetHorizontalAngleValues(ldcLines);
                // This is the same dictionary object, not a copy, so the loop appends to the
                // planes it reads. The start index is fixed before the loop begins, so the loop
                // still ends. With 5 planes, planes 4, 3 and 2 are added as keys 5, 6 and 7.
                var newHorizontalAngleValues = horizontalAngleValues;
                for(var i = horizontalAngleValues.Count-1;i>=2;i--)
                    {
                    newHorizontalAngleValues.Add(newHorizontalAngleValues.Count,horizontalAngleValues[i]);
                    }
                var headerEndIndex = GetHorizontalAnglesStartIndex(ldcLines);
                var newLdcLines = new List<string>();
                for(var i = 0;i<headerEndIndex;i++)
                    {
                    newLdcLines.Add(ldcLines[i]);
                    }
                var numOfAngles = GetNumOfHorizontalAngles(ldcLines);
                var lineValues = new List<string>();
                var delimiter = GetDelimiter(ldcLines);
                // Only the first horizontal angle line is read to get the spacing; the step stays
                // 0 when that line holds two or fewer angles.
                var horizontalAngleDegreesValues = ldcLines[headerEndIndex].Split(new char[] { delimiter },
                    StringSplitOptions.RemoveEmptyEntries);
                for(var i = 0;i<horizontalAngleDegreesValues.Length;i++)
                    lineValues.Add(horizontalAngleDegreesValues[i]);
                var degreeStep = 0.0;
                if(lineValues.Count>2)
                    {
                    ParseToDouble(lineValues[0],out double value1);
                    ParseToDouble(lineValues[1],out double value2);
                    degreeStep = value2-value1;
                    }
                var phi = 0.0;
                // Starts the new horizontal angle line, written angle by angle with a trailing
                // space. With a 22.5 step it reads 0 22.5 45 …, and a new line begins after the
                // twelfth angle.
                newLdcLines.Add(string.Empty);
                var count = 0;
                for(var i = 0;i<newHorizontalAngleValues.Count;i++)
                    {
                    newLdcLines[newLdcLines.Count-1] = newLdcLines[newLdcLines.Count-1]+phi.ToString(CultureInfo.InvariantCulture);
                    newLdcLines[newLdcLines.Count-1] = newLdcLines[newLdcLines.Count-1]+" ";
                    if(count==11)
                        {
                        newLdcLines.Add(string.Empty);
                        count = 0;
                        }
                    count++;
                    phi = phi+degreeStep;
                    }
                GetMultipleUseLine(ldcLines,out var multiUseLine);
                // Token 4 is the horizontal angle count that GetNumOfHorizontalAngles reads, so it
                // must match the enlarged plane set.
                multiUseLine[4] = newHorizontalAngleValues.Count.ToString(CultureInfo.InvariantCulture);
                var multiUseLineStartIndex = GetMultiUseLineStartIndex(ldcLines);
                // All 13 tokens are rejoined with spaces onto the first multiple use line.
                newLdcLines[multiUseLineStartIndex] = multiUseLine[0].ToString(CultureInfo.InvariantCulture);
                for(var i = 1;i<multiUseLine.Length;i++)
                    {
                    newLdcLines[multiUseLineStartIndex] = newLdcLines[multiUseLineStartIndex]+" ";
                    newLdcLines[multiUseLineStartIndex] = newLdcLines[multiUseLineStartIndex]+multiUseLine[i].ToString(CultureInfo.InvariantCulture);
                    }
                // Same eight-values-per-line layout as GetLdcValueLines.
                for(var j = 0;j<newHorizontalAngleValues.Count;j++)
                    {
                    var angleValues = newHorizontalAngleValues[j];
                    var valueCounter = 0;
                    var first = true;
                    var line = string.Empty;
                    var isAdditionalLineNecessary = false;
                    for(var i = 0;i<angleValues.Count;i++)
                        {
                        if(first)
                            {
                            line = angleValues[i];
                            first = false;
                            isAdditionalLineNecessary = false;
                            }
                        else
                            {
                            line = line+' ';
                            line += angleValues[i];
                            }
                        if(valueCounter==7)
                            {
                            newLdcLines.Add(line);
                            first = true;
                            valueCounter = 0;
                            isAdditionalLineNecessary = true;
                            }
                        if(!isAdditionalLineNecessary)
                            valueCounter++;
                        }
                    if(!isAdditionalLineNecessary&&line!=string.Empty)
                        {
                        newLdcLines.Add(line);
                        isAdditionalLineNecessary = false;
                        valueCounter = 0;
                        }
                    }
                ldcLinesSolved = newLdcLines;
                return true;
                }
            catch
                {
                return false;
                }
            }

        public static Dictionary<int,List<string>> GetHorizontalAngleValues(List<string> ldcLines)
            {

            var dictionary = new Dictionary<int,List<string>>();
            var delimiter = GetDelimiter(ldcLines);

            var numOfHorizontalAng = GetNumOfHorizontalAngles(ldcLines);
            // numOfVerticalAng is required because an index for the multilevel dictionary has to be calculated
            var numOfVerticalAng = GetNumOfVerticalAngles(ldcLines);
            var valuesStartIndex = GetValuesStartIndex(ldcLines);

            //initialise default values
            dictionary = new Dictionary<int,List<string>>();
            var index = 0;
            var dictionaryIndex = 0;
            //for every line
            var tempVerticalAnglesList = new List<string>(numOfVerticalAng);
            for(var i = valuesStartIndex;i<ldcLines.Count;i++)
                {
                var strings = ldcLines[i].Split(new char[] { delimiter },StringSplitOptions.RemoveEmptyEntries);
                // add each value to the temporal List
                for(var j = 0;j<strings.Length;j++)
                    {
                    tempVerticalAnglesList.Add(strings[j]);
                    // if the collecting List has as many elements as there are vertical angles,
                    // we want to add another entry to the dictionary
                    if(index==numOfVerticalAng-1)
                        {
                        // reset counter for temporal list
                        index = 0;
                        dictionary.Add(dictionaryIndex,tempVerticalAnglesList);
                        dictionaryIndex++;
                        tempVerticalAnglesList = new List<string>(numOfVerticalAng);
                        // Leaves the current line once a plane is full, so any further tokens on
                        // that line are skipped and each plane is expected to begin on its own
                        // line.
                        break;
                        }
                    index++;
                    }
                }
            return dictionary;
            }

        public static int GetValuesStartIndex(List<string> ldcLines)
            {
            var startIndex = GetHorizontalAnglesStartIndex(ldcLines);
            var numOfHorizontalAng = GetNumOfHorizontalAngles(ldcLines);
            var counter = 0;
            var delimiter = GetDelimiter(ldcLines);
            for(var i = startIndex;i<ldcLines.Count;i++)
                {
                var strings = ldcLines[i].Split(new char[] { delimiter },StringSplitOptions.RemoveEmptyEntries);
                // add each value to the temporal List
                for(var j = 0;j<strings.Length;j++)
                    {
                    if(counter==numOfHorizontalAng)
                        return i;
                    counter++;
                    }
                }
            return -1;
            }

        /// <summary>
        /// Returns the first numOfHorizontalAng tokens, trimmed, starting at the horizontal angle
        /// start; fewer come back if the list ends early.
        /// </summary>
        public static List<string> GetHorizontalAngles(List<string> ldcLines)
            {
            var startIndex = GetHorizontalAnglesStartIndex(ldcLines);
            var numOfHorizontalAng = GetNumOfHorizontalAngles(ldcLines);
            var horizontalAngles = new List<string>(numOfHorizontalAng);
            var counter = 0;
            var delimiter = GetDelimiter(ldcLines);
            for(var i = startIndex;i<ldcLines.Count;i++)
                {
                var strings = ldcLines[i].Split(new char[] { delimiter },StringSplitOptions.RemoveEmptyEntries);
                // add each value to the temporal List
                for(var j = 0;j<strings.Length;j++)
                    {
                    if(counter==numOfHorizontalAng)
                        break;
                    counter++;
                    horizontalAngles.Add(strings[j].Trim());
                    }
                }
            return horizontalAngles;
            }

        /// <summary>
        /// The vertical angles begin on the line after the one holding the 13th multiple use token.
        /// </summary>
        private static int GetVerticalAngleStartIndex(List<string> ldcLines)
            {
            var idx = GetMultiUseLineEndIndex(ldcLines);
            var idxvertical = idx+1;
            return idxvertical;
            }

        /// <summary>
        /// Skips numOfVerticalAng tokens from the vertical angle start and returns the line holding
        /// the next token, or -1 when the list ends first.
        /// </summary>
        public static int GetHorizontalAnglesStartIndex(List<string> ldcLines)
            {
            var verticalStartIndex = GetVerticalAngleStartIndex(ldcLines);
            var numOfVerticalAng = GetNumOfVerticalAngles(ldcLines);
            var delimiter = GetDelimiter(ldcLines);
            var counter = 0;
            for(var i = verticalStartIndex;i<ldcLines.Count;i++)
                {
                var strings = ldcLines[i].Split(new char[] { delimiter },StringSplitOptions.RemoveEmptyEntries);
                // add each value to the temporal List
                for(var j = 0;j<strings.Length;j++)
                    {
                    if(counter==numOfVerticalAng)
                        {
                        // if all vertical angles are read, a second parser starts
                        // the parser below is for the c-Slice degrees
                        return i;
                        }
                    counter++;
                    }
                }
            return -1;
            }

        public void RemoveMultipleUseLine(ref List<string> ldcLines)
            {
            //get start
            var startIndex = GetMultiUseLineStartIndex(ldcLines);
            var endIndex = GetMultiUseLineEndIndex(ldcLines);
            var startFromEnd = endIndex-startIndex;
            if(startFromEnd==0)
                {
                return;
                }
            ldcLines.RemoveRange(startIndex,startFromEnd);
            }

        /// <summary>
        /// Same walk as GetHorizontalAngles, but these tokens are not trimmed.
        /// </summary>
        public static List<string> GetVerticalAngles(List<string> ldcLines)
            {
            var verticalStartIndex = GetVerticalAngleStartIndex(ldcLines);
            var numOfVerticalAng = GetNumOfVerticalAngles(ldcLines);
            var verticalAngles = new List<string>(numOfVerticalAng);
            var counter = 0;
            var delimiter = GetDelimiter(ldcLines);
            for(var i = verticalStartIndex;i<ldcLines.Count;i++)
                {
                var strings = ldcLines[i].Split(new char[] { delimiter },StringSplitOptions.RemoveEmptyEntries);
                // add each value to the temporal List
                for(var j = 0;j<strings.Length;j++)
                    {
                    if(counter==numOfVerticalAng)
                        {
                        // if all vertical angles are read, a second parser starts
                        // the parser below is for the c-Slice degrees
                        break;
                        }
                    counter++;
                    verticalAngles.Add(strings[j]);
                    }
                }
            return verticalAngles;
            }

        /// <summary>
        /// Token 3 of the multiple use line; a missing or unparsable token yields -1.
        /// </summary>
        private static int GetNumOfVerticalAngles(List<string> ldcLines)
            {
            GetMultipleUseLine(ldcLines,out var multiUseLine);
            ParseToInt32(multiUseLine[3],out int value);
            return value;
            }

        /// <summary>
        /// Token 4 of the multiple use line; a missing or unparsable token yields -1.
        /// </summary>
        private static int GetNumOfHorizontalAngles(List<string> ldcLines)
            {
            GetMultipleUseLine(ldcLines,out var multiUseLine);
            ParseToInt32(multiUseLine[4],out int value);
            return value;
            }

        /// <summary>
        /// Collects the 13 tokens of the multiple use line, even across line breaks. Missing
        /// fields stay null.
        /// </summary>
        public static void GetMultipleUseLine(List<string> ldcLines,out string[] multipleUseLine)
            {
            char delimiter = GetDelimiter(ldcLines);
            int index = 0;
            multipleUseLine = new string[13];
            var lineIdx = GetMultiUseLineStartIndex(ldcLines);
            for(int i = lineIdx;i<ldcLines.Count;i++)
                {
                string[] strings = ldcLines[i].Split(new char[] { delimiter },
                    StringSplitOptions.RemoveEmptyEntries);
                for(int j = 0;j<strings.Length;j++)
                    {
                    // Stops after 13 tokens, so the angle and value lines that follow are never
                    // read.
                    if(index==13)
                        return;
                    multipleUseLine[index] = strings[j];
                    index++;
                    }
                }
            }

        /// <summary>
        /// A whole line equal to TILT=INCLUDE, in any case, puts the multiple use line five lines
        /// below, skipping four lines of tilt data; any other TILT line is followed directly by it.
        /// Without a TILT line, the index is -1 and the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private static int GetMultiUseLineStartIndex(List<string> ldcLines)
            {
            var tiltLineIndex = GetTiltLineIndex(ldcLines);
            if(string.Compare("TILT=INCLUDE",ldcLines[tiltLineIndex],true)==0)
                return tiltLineIndex+5;
            return tiltLineIndex+1;
            }

        private static int GetMultiUseLineEndIndex(List<string> ldcLines)
            {
            // Counting starts below the lines that TILT=INCLUDE adds before the multiple use line.
            return GetTempMultipleUseLineEndIdx(GetMultiUseLineStartIndex(ldcLines),ldcLines);
            }

        private static int GetTempMultipleUseLineEndIdx(int startLineIdx,List<string> ldcLines)
            {
            int counter = 0;
            char delimiter = GetDelimiter(ldcLines);
            for(var i = startLineIdx;i<ldcLines.Count;i++)
                {
                var strings = ldcLines[i].Split(new char[] { delimiter },StringSplitOptions.RemoveEmptyEntries);
                for(int j = 0;j<strings.Length;j++)
                    {
                    // Counting starts at the first line of the multiple use line, so the 13th
                    // token is reached at counter 12.
                    if(counter==12)
                        return i;
                    counter++;
                    }
                }
            // Returns 0 when fewer than 13 tokens are found.
            return 0;
            }

        /// <summary>
        /// Index of the first line beginning with TILT, in any case, or -1 if there is none.
        /// </summary>
        public static int GetTiltLineIndex(List<string> ldcLines)
            {
            return ldcLines.FindIndex(TiltLineFinder);
            }

        /// <summary>
        /// Treats a comma as the decimal point, so 1,5 and 1.5 both give 1.5. On failure, including
        /// null text, value is 0 and false is returned.
        /// </summary>
        private static bool ParseToDouble(string text,out double value)
            {
            var success = true;
            try
                {
                value = double.Parse(text.Replace(',','.'),CultureInfo.InvariantCulture);
                }
            catch(Exception)
                {
                value = 0d;
                success = false;
                }
            return success;
            }

        /// <summary>
        /// Keeps only the digits before the first '.' or ',', so 22.5 gives 22 and 89,9 gives 89;
        /// text without a separator goes through Convert.ToInt32. Any failure, including null text,
        /// leaves value at -1.
        /// </summary>
        private static void ParseToInt32(string text,out int value)
            {
            value = -1;
            try
                {
                if(text.Contains(".")||text.Contains(","))
                    {
                    value = int.Parse(
                        text.Substring(0,text.IndexOfAny(new char[] { ',','.' })),CultureInfo.InvariantCulture);
                    }
                else
                    {
                    value = Convert.ToInt32(text);
                    }
                }
            catch(Exception)
                {
                }
            }

        private static bool TiltLineFinder(string line)
            {
            // return true if line begins with "TILT",ignoring case
            return line.StartsWith("TILT",StringComparison.OrdinalIgnoreCase);
            }

        /// <summary>
        /// Token 1 of the multiple use line; a missing or unparsable token gives 0.
        /// </summary>
        public double GetLampLumen(List<string> ldcLines)
            {
            GetMultipleUseLine(ldcLines,out var multiUseLine);
            ParseToDouble(multiUseLine[1],out var value);
            return value;
            }

        /// <summary>
        /// Token 0 of the multiple use line, read through Convert.ToInt32, which returns 0 for a
        /// missing (null) token and throws for text that is not an integer.
        /// </summary>
        public int GetNumberOfLamps(List<string> ldcLines)
            {
            GetMultipleUseLine(ldcLines,out var multiUseLine);
            var value = Convert.ToInt32(multiUseLine[0]);
            return value;
            }

        /// <summary>
        /// Chooses between comma and space by which one splits the multiple use data into exactly
        /// 13 tokens, trying the first line alone and then the first two lines joined. Example: 1
        /// 1000 1 37 24 1 2 0.5 0.5 0 followed by 1 1 50 has 10 tokens alone but 13 when joined
        /// with a space, so ' ' is returned. Throws when no variant gives 13.
        /// </summary>
        private static char GetDelimiter(List<string> ldcLines)
            {
            var multiUseLineStartIndex = GetMultiUseLineStartIndex(ldcLines);
            var multipleUseLine = ldcLines[multiUseLineStartIndex];
            var multipleUseLine14 = $"{multipleUseLine}";
            var split14 = new List<string>(multipleUseLine14.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries));
            if(split14.Count==13)
                //means with the delimiter, the multipleUselines have 13 entries, just what we want
                return ',';
            var multipleUseLine15 = $"{multipleUseLine}";
            var split15 = new List<string>(multipleUseLine15.Split(new char[] { ' ' },StringSplitOptions.RemoveEmptyEntries));
            if(split15.Count==13)
                //means with the delimiter, the multipleUselines have 13 entries, just what we want
                return ' ';
            // The comma is inserted at the join because otherwise the last token of the first line
            // would merge with the first token of the second.
            var multipleUseLine17 = $"{ldcLines[multiUseLineStartIndex]},{ldcLines[multiUseLineStartIndex+1]}";
            var split17 = new List<string>(multipleUseLine17.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries));
            if(split17.Count==13)
                //means with the delimiter, the multipleUselines have 13 entries, just what we want
                return ',';
            var multipleUseLine18 = $"{ldcLines[multiUseLineStartIndex]} {ldcLines[multiUseLineStartIndex+1]}";
            var split18 = new List<string>(multipleUseLine18.Split(new char[] { ' ' },StringSplitOptions.RemoveEmptyEntries));
            if(split18.Count==13)
                //means with the delimiter, the multipleUselines have 13 entries, just what we want
                return ' ';
            throw new Exception("Delimiter cannot be determined");
            }

        /// <summary>
        /// The class holds no resources, so Dispose does nothing.
        /// </summary>
        public void Dispose()
            {

            }
        }
    }
