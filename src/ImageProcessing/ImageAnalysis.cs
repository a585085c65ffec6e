/*
 * Reads digits off a picture of a 9 by 9 board and returns them as an 81-character row-major
 * string. The picture is binarized into dark foreground and light background, and both kinds of
 * region are labeled as connected blobs in one pass that also records which blob encloses which.
 * One-pixel blobs are folded into their enclosing blob, and the board is taken as the first large,
 * roughly square foreground blob. Digit-sized blobs inside the board become candidates, and their
 * average density and width set how much to thin strokes before labeling again. Each candidate is
 * then classified by its hole count and stroke-shape tests and placed in the cell that holds its
 * bounding-box center.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;

namespace ImageProcessing
{
    /// <summary>
    /// Has no instance fields: each Recognize call builds its own blob list and label map and
    /// passes them through the private steps as arguments.
    /// </summary>
    public class ImageAnalysis
    {
        /// <summary>
        /// When true, Recognize ignores the bitmap entirely, with no border removal and no
        /// binarization, and loads the binary image from a text file of 'X' and '.' characters
        /// instead.
        /// </summary>
        private static bool bUseDebugImageFile = false;

        /// <summary>
        /// The result holds '.' for an empty cell and the character '0' + digit for a recognized
        /// one. It is empty when no board is found, when no candidate is recognized, or when two
        /// recognized blobs land in the same cell. binaryBitmap stays null unless the main form's
        /// debug flag is set. blobs and blobID describe the last segmentation run, after erosion
        /// when erosion took place.
        /// </summary>
        public string Recognize(Bitmap colorBitmap, out Bitmap binaryBitmap, out ArrayList blobs, out short[,] blobID)
        {
            binaryBitmap = null;

            Array12<bool> bImage = null;

            if (bUseDebugImageFile)
            {
                bImage = ReadDebugImageFile();
            }
            else
            {
                // SetPixel works on the caller's bitmap object, so the caller's image is modified
                // in place.
                RemoveBottomBlueBorder(ref colorBitmap);
                BinarizeBitmap(colorBitmap, ref bImage);
            }

            // The debug rendering shows the binary image before any erosion.
            if (CyviRo.MainForm.m_DebugRecognition)
                binaryBitmap = MakeBitmap(bImage);

            ImageAnalysis.Blob boardBlob = null;
            // Passing a null boardBlob makes PreProcess look for the board. Returning early still
            // leaves blobs and blobID as that segmentation produced them.
            if (!PreProcess(bImage, out blobs, ref boardBlob, out blobID, out int erosion))
                return String.Empty;

            // Zero or negative erosion means candidate strokes are already thin enough, and the
            // first segmentation is used as is.
            if (erosion > 0)
            {
                // Only pixels inside candidate bounding boxes change. The image is then segmented
                // again from scratch.
                ErodeBlobs(ref bImage, blobs, erosion);
                // boardBlob is now non-null, so the board found before erosion is kept and only
                // its bounds are used from here on. The erosion value computed by this second pass
                // is not used.
                PreProcess(bImage, out blobs, ref boardBlob, out blobID, out erosion);
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                Bitmap erodedBitmap = MakeBitmap(bImage);
                CyviRo.MainForm.MAINFORM.CreateErodedWindow(erodedBitmap);
            }

            // No second image is supplied, so RecognizeOneBlob's dump receives null.
            ArrayList recognized = RecognizeBlobs(bImage, null, blobs, boardBlob);

            string result = String.Empty;
            if (recognized.Count > 0)
            {
                // One character per cell, row-major: index = row * 9 + col.
                result = new string('.', 81);
                for (int i = 0; i < recognized.Count; i++)
                {
                    ImageAnalysis.Blob blob = (ImageAnalysis.Blob)recognized[i];
                    // The cell is chosen from the bounding-box center, not from the blob's xc/yc
                    // centroid.
                    int x = (blob.minx + blob.maxx) / 2;
                    int y = (blob.miny + blob.maxy) / 2;
                    // Example: a board spanning x 100..550 and a digit centered at x 330 give
                    // xRatio = 230 / 450 = 0.511 and col = (int)4.6 = 4. Candidates lie strictly
                    // inside the board bounds, so each ratio is below 1 and col and row stay in
                    // 0..8.
                    double xRatio = ((double)(x - boardBlob.minx)
                        / (boardBlob.maxx - boardBlob.minx));
                    double yRatio = ((double)(y - boardBlob.miny)
                        / (boardBlob.maxy - boardBlob.miny));
                    // We truncate rather than round.
                    int col = (int)(9 * xRatio);
                    int row = (int)(9 * yRatio);
                    // Example: row 2, col 4 gives index 22.
                    int index = row * 9 + col;
                    // A second digit in an occupied cell discards the entire result rather than
                    // choosing one of the two.
                    if (result[index] != '.')
                    {
                        result = String.Empty;
                        break;
                    }
                    // Rebuilds the string with the digit character placed at index. The guards
                    // avoid Substring at the two ends, index 0 and index 80.
                    result = ((index > 0) ? result.Substring(0, index) : "")
                        + ((char)('0' + blob.digit))
                        + ((index < 80) ? result.Substring(index + 1) : "");
                }
            }

            return result;
        }

        // Segment, clean up, find the board, calculate erosion
        private bool PreProcess(
            Array12<bool> bImage,
            out ArrayList blobs,
            ref ImageAnalysis.Blob boardBlob,
            out short[,] blobID,
            out int erosion)
        {
            blobs = null;
            blobID = null;
            erosion = 0;

            // Blob indexes in the returned list equal both each blob's nID and the values stored
            // in blobID. The steps that follow rely on that.
            blobs = SegmentImage(bImage, out blobID);
            FilterTinyBlobs(ref blobs, ref blobID);
            // A non-null board passed in by the caller skips the search, and the step then always
            // succeeds.
            if (boardBlob == null)
            {
                if (!FindBoard(bImage, blobs, out boardBlob))
                    return false;
            }
            // Sets bCandidate on the chosen blobs and derives the erosion depth from their average
            // density and width.
            MarkCandidateBlobs(bImage, blobs, boardBlob, out erosion);
            return true;
        }

        /// <summary>
        /// Copies the image into rows padded to a multiple of 4 columns, then converts it. Example:
        /// width 10 becomes ((9) / 4 + 1) * 4 = 12, and the two extra columns stay false.
        /// </summary>
        private Bitmap MakeBitmap(Array12<bool> bImage)
        {
            // This weirdness is to setup padding to the next multiple of 4 bytes
            int height = bImage.GetLength2(0);
            int width = bImage.GetLength2(1);
            int bestWidth = ((width - 1) / 4 + 1) * 4;
            Array12<bool> tempImage = new Array12<bool>(height, bestWidth);
            // BlockCopy counts bytes, and each bool element takes one byte, so r * width and r *
            // bestWidth are row offsets in elements.
            for (int r = 0; r < height; r++)
                Buffer.BlockCopy(
                    bImage.Array, r * width,
                    tempImage.Array, r * bestWidth,
                    width);
            return MakeBitmap2(tempImage);
        }

        /// <summary>
        /// Each true pixel becomes 0xFFFFFF (white) and each false pixel becomes 0 (black), so
        /// foreground strokes render white on black.
        /// </summary>
        unsafe private Bitmap MakeBitmap2(Array12<bool> bImage)
        {
            int height = bImage.GetLength2(0);
            int width = bImage.GetLength2(1);
            Array12<Int32> iArray = new Array12<Int32>(height, width);
            for (int i = 0; i < height * width; i++)
                iArray[i] = bImage[i] ? 0xFFFFFF : 0;

            // Four bytes per 32-bit pixel, with rows packed end to end in iArray.
            int stride = 4 * width;
            Bitmap aBitmap;
            System.Drawing.Imaging.PixelFormat pxf =
                System.Drawing.Imaging.PixelFormat.Format32bppRgb;
            fixed (Int32* pIntBuffer = iArray.Array)
            {
                // Draw a copy while the array is pinned: a bitmap over the array would outlive the pin
                IntPtr Scan0 = new IntPtr(pIntBuffer);
                aBitmap = new Bitmap(width, height, pxf);
                using (Graphics g = Graphics.FromImage(aBitmap))
                using (Bitmap aView = new Bitmap(width, height, stride, pxf, Scan0))
                    g.DrawImageUnscaled(aView, 0, 0);
            }

            return aBitmap;
        }

        /// <summary>
        /// Whitens one row in the lower half that looks like the top of a blue strip beneath a dark
        /// line. Only the first such row found is changed.
        /// </summary>
        private void RemoveBottomBlueBorder(ref Bitmap colorBitmap)
        {
            int height = colorBitmap.Height;
            int width = colorBitmap.Width;
            // Each row's black count is compared with the blue count of the row below it. The row
            // index stops one short of the end so that row + 1 stays inside the image.
            for (int row = height / 2; row < height - 1; row++)
            {
                int countBlack = 0;
                int countBlue = 0;
                for (int col = 0; col < width; col++)
                {
                    Color color = colorBitmap.GetPixel(col, row);
                    Color nextColor = colorBitmap.GetPixel(col, row + 1);
                    // Near-black means every channel is under 25. Blue means red under 50 and blue
                    // over 150.
                    if (color.R < 25 && color.G < 25 && color.B < 25)
                        countBlack++;
                    if (nextColor.R < 50 && nextColor.B > 150)
                        countBlue++;
                }
                // More than 300 black pixels are required, and the next row must hold at least as
                // many blue ones. Example: 320 black pixels over 400 blue pixels whitens row + 1
                // and stops the scan.
                if (countBlue >= countBlack && countBlack > 300)
                {
                    for (int col = 0; col < width; col++)
                        colorBitmap.SetPixel(col, row + 1, Color.White);
                    break;
                }
            }
        }

        /// <summary>
        /// Allocates a new bImage the size of the bitmap, with true for dark (foreground) pixels.
        /// The threshold between the two hard cutoffs is taken from the brightness histogram.
        /// </summary>
        public void BinarizeBitmap(Bitmap colorBitmap, ref Array12<bool> bImage)
        {
            int height = colorBitmap.Height;
            int width = colorBitmap.Width;
            float brightnessRatio = 0.75f;
            bImage = new Array12<bool>(height, width);

            // First try to make a brightness histogram
            // to improve binarization
            int[] histogram = new int[256];
            for (int i = 0; i < histogram.Length; i++)
                histogram[i] = 0;
            for (uint row = 0; row < height; row++)
            {
                for (uint col = 0; col < width; col++)
                {
                    Color color = colorBitmap.GetPixel((int)col, (int)row);
                    // GetBrightness lies in 0..1, so the bins run from 0 to 255 and full
                    // brightness lands in bin 255.
                    int brightness = (int)(255.0 * color.GetBrightness());
                    histogram[brightness]++;
                }
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("Brightness Histogram Start");
                for (int i = 0; i < histogram.Length; i++)
                    CyviRo.Program.DebugWriteLine("{0}", histogram[i]);
                CyviRo.Program.DebugWriteLine("Brightness Histogram End");
            }

            // Finds the tallest bin. Ties keep the lower brightness because the comparison is
            // strict.
            int max         = 0;
            int maxValue    = 0;
            for (int i = 0; i < histogram.Length; i++)
            {
                if (histogram[i] > maxValue)
                {
                    maxValue        = histogram[i];
                    max             = i;
                }
            }
            // The search for the threshold starts at two thirds of the peak brightness.
            int start       = max * 2 / 3;
            float ratio     = 0.333f;
            int end         = start;
            // end is the first bin from start whose count reaches a third of the peak count. The
            // peak bin always qualifies, so end never passes max.
            for (int i = start; i < histogram.Length; i++)
            {
                if (histogram[i] >= (int)(ratio * histogram[max]))
                {
                    end         = i;
                    break;
                }
            }

            // Example: a peak at 240 gives start 160. If bin 200 is the first tall enough, the
            // threshold is 0.75 * 200 / 255 = 0.588.
            brightnessRatio = 0.75f * end / 255;

            for (uint row = 0; row < height; row++)
            {
                for (uint col = 0; col < width; col++)
                {
                    Color color = colorBitmap.GetPixel((int)col, (int)row);
                    // Pixels with every channel at most 50 are always foreground, and pixels with
                    // every channel at least 200 are always background, whatever the threshold.
                    if (color.R <= 50 && color.G <= 50 && color.B <= 50)
                    {
                        bImage[row, col] = true;
                        continue;
                    }
                    if (color.R >= 200 && color.G >= 200 && color.B >= 200)
                    {
                        bImage[row, col] = false;
                        continue;
                    }
                    float brightness = color.GetBrightness();
                    // Between the cutoffs, a pixel is background when its brightness reaches the
                    // threshold and foreground otherwise.
                    if (brightness >= brightnessRatio)
                    {
                        bImage[row, col] = false;
                        continue;
                    }
                    bImage[row, col] = true;
                }
            }
        }

        /// <summary>
        /// Labels foreground and background regions in one raster pass and records each enclosure
        /// as a parent/child link. Returns the blob list with no null slots, pixels sorted, and
        /// xc/yc turned into centroids. blobID holds each pixel's index into that list.
        /// </summary>
        public ArrayList SegmentImage(Array12<bool> bImage, out short[,] blobID)
        {
            ArrayList blobs = new ArrayList();
            uint height = (uint)bImage.GetLength2(0);
            uint width = (uint)bImage.GetLength2(1);


            // First the upper left algorithm

            blobID = new short[height, width];
            // -1 marks a pixel not yet labeled.
            for (uint col = 0; col < width; col++)
                for (uint row = 0; row < height; row++)
                    blobID[row, col] = -1;
            for (short row = 0; row < height; row++)
            {
                for (short col = 0; col < width; col++)
                {
                    // The left neighbor is tried first, then the one above. A pixel joins the blob
                    // of a same-valued neighbor.
                    if (col > 0 && (bImage[row, col - 1] == bImage[row, col]))
                    {
                        blobID[row, col] = blobID[row, col - 1];
                    }
                    else if (row > 0 && (bImage[row - 1, col] == bImage[row, col]))
                    {
                        blobID[row, col] = blobID[row - 1, col];
                    }
                    else if (bImage[row, col])
                    {
                        // Diagonal neighbors are tried only for foreground, so foreground blobs
                        // are 8-connected and background blobs 4-connected.
                        if (col > 0 && row > 0 && bImage[row - 1, col - 1] == bImage[row, col])
                            blobID[row, col] = blobID[row - 1, col - 1];
                        else if (col < width - 1 && row > 0
                         && bImage[row - 1, col + 1] == bImage[row, col])
                            blobID[row, col] = blobID[row - 1, col + 1];
                    }
                    // No same-valued neighbor supplied a label, so a new blob is started.
                    if (blobID[row, col] == -1)
                    // We have a new blob
                    {
                        ImageAnalysis.Blob blob = new ImageAnalysis.Blob();
                        blob.bForeground = bImage[row, col];
                        // Merges leave null slots, and new blobs reuse them so that IDs stay
                        // small.
                        int emptyID = blobs.IndexOf(null);
                        if (emptyID >= 0)
                        {
                            blob.nID = (short)emptyID;
                            blobs[blob.nID] = blob;
                        }
                        else
                        {
                            blob.nID = (short)blobs.Count;
                            blobs.Add(blob);
                        }
                        blobID[row, col] = blob.nID;
                    }
                    // Bounds and width/height are updated for every pixel. xc and yc hold running
                    // sums until the division after the scan.
                    ImageAnalysis.Blob thisBlob = (ImageAnalysis.Blob)blobs[blobID[row, col]];
                    thisBlob.pixels.Add(new Coordinates(row, col));
                    thisBlob.minx = Math.Min(thisBlob.minx, col);
                    thisBlob.maxx = Math.Max(thisBlob.maxx, col);
                    thisBlob.miny = Math.Min(thisBlob.miny, row);
                    thisBlob.maxy = Math.Max(thisBlob.maxy, row);
                    thisBlob.height = thisBlob.maxy - thisBlob.miny + 1;
                    thisBlob.width = thisBlob.maxx - thisBlob.minx + 1;
                    thisBlob.xc += col;
                    thisBlob.yc += row;

                    // Now check for conditions that complicated the blob membership
                    ImageAnalysis.Blob parent = null;
                    // Foreground case: the current pixel took its label from the left. A
                    // foreground pixel up-right touches it diagonally across a background pixel
                    // above, which can join two foreground labels that were so far separate.
                    if (bImage[row, col]
                        && col > 0 && col < width - 1 && row > 0
                        && (bImage[row, col - 1] || bImage[row - 1, col - 1])
                        && !bImage[row - 1, col]
                        && bImage[row - 1, col + 1])
                        parent = ((ImageAnalysis.Blob)blobs[blobID[row - 1, col + 1]]);

                    // Background case: the background to the left and the background above both
                    // touch this pixel. Between them, a foreground pixel up-left closes a corner,
                    // so the two background labels belong to one region.
                    if (bImage[row, col] == false)
                    {
                        if (col > 0 && row > 0
                        && !bImage[row, col - 1] && bImage[row - 1, col - 1]
                        && !bImage[row - 1, col])
                            parent = ((ImageAnalysis.Blob)blobs[blobID[row - 1, col]]);
                    }
                    // The blob held in parent is the other blob reached at this pixel. When its ID
                    // differs the two are merged, and the lower ID is kept.
                    if (parent != null)
                    {
                        if (thisBlob.nID != parent.nID)
                        {
                            // Merge two blobs, keeping the smaller ID
                            if (thisBlob.nID < parent.nID)
                                MergeBlobs(ref blobs, ref blobID, thisBlob.nID, parent.nID);
                            else
                                MergeBlobs(ref blobs, ref blobID, parent.nID, thisBlob.nID);
                        }
                        else
                        {
                            // Both sides already share one ID, so the loop has closed around the
                            // pixel across the corner. For foreground that is the background pixel
                            // above; for background it is the foreground pixel up-left. That
                            // pixel's blob is recorded as a child of thisBlob.
                            ImageAnalysis.Blob child;
                            if (thisBlob.bForeground)
                                child = (Blob)blobs[blobID[row - 1, col]];
                            else
                                child = (Blob)blobs[blobID[row - 1, col - 1]];
                            child.parentID = thisBlob.nID;
                            int index = thisBlob.nChildren;
                            thisBlob.nChildren++;
                            // children grows five slots at a time.
                            if (thisBlob.nChildren > thisBlob.children.Length)
                                Array.Resize(ref thisBlob.children, thisBlob.children.Length + 5);
                            thisBlob.children[index] = child.nID;
                        }
                    }
                }
            }
            // Compacting fills null slots by moving blobs from the end, so list order is not kept.
            CompactBlobs(ref blobs, ref blobID);

            for (int i = 0; i < blobs.Count; ++i)
            {
                ImageAnalysis.Blob b = (ImageAnalysis.Blob)blobs[i];
                if (b != null)
                {
                    // Sorting row-major through Coordinates.CompareTo is required by the binary
                    // search in Blob.Contains.
                    b.pixels.Sort();
                    // Turns the summed coordinates into the centroid.
                    b.xc /= b.pixels.Count;
                    b.yc /= b.pixels.Count;
                }
            }

            return blobs;
        }

        /// <summary>
        /// Folds blob srcID into dstID. Its pixels are relabeled, its children passed on, its
        /// bounds and sums combined, and its list slot set to null for a later CompactBlobs.
        /// </summary>
        private void MergeBlobs(
            ref ArrayList          blobs,
            ref short[,]           blobID,
            int                 dstID,
            int                 srcID)
        {
            ImageAnalysis.Blob dst = (ImageAnalysis.Blob)blobs[dstID];
            ImageAnalysis.Blob src = (ImageAnalysis.Blob)blobs[srcID];

            short j;
            for (int i = 0; i < src.pixels.Count; i++)
            {
                short y = ((Coordinates)src.pixels[i]).y;
                short x = ((Coordinates)src.pixels[i]).x;
                // Relabeling the label map keeps the rule that blobID holds each pixel's list
                // index.
                blobID[y, x] = dst.nID;
            }
            // src's children now belong to dst.
            for (int i = 0; i < src.nChildren; i++)
            {
                int childID = src.children[i];
                ImageAnalysis.Blob child = (ImageAnalysis.Blob)blobs[childID];
                child.parentID = dst.nID;
            }
            // j is the combined child count. When dst's array is too small it is enlarged to j +
            // 5, and the new slots are set to -1.
            j = (short)(dst.nChildren + src.nChildren);
            if (dst.children.Length < j)
            {
                int nOld = dst.children.Length;
                Array.Resize(ref dst.children, j + 5);
                int nNew = dst.children.Length;
                for (int i = nOld; i < nNew; i++)
                    dst.children[i] = -1;
            }
            // Appends src's children after dst's existing entries.
            Array.Copy(src.children, 0, dst.children, dst.nChildren, src.nChildren);
            dst.nChildren = (short)(dst.nChildren + src.nChildren);
            // When src was itself dst's child, its entry is removed from dst's list by shifting
            // the later entries down one, and the freed last slot is reset to -1.
            if (src.parentID == dst.nID)
            {
                --dst.nChildren;
                j = (short)Array.IndexOf(dst.children, src.nID);
                for (int i = j; i < dst.nChildren; i++)
                    dst.children[i] = dst.children[i + 1];
                dst.children[dst.nChildren] = -1;
            }

            // dst.bForeground does not change

            dst.pixels.AddRange(src.pixels);
            dst.minx = Math.Min(dst.minx, src.minx);
            dst.maxx = Math.Max(dst.maxx, src.maxx);
            dst.miny = Math.Min(dst.miny, src.miny);
            dst.maxy = Math.Max(dst.maxy, src.maxy);
            dst.height = dst.maxy - dst.miny + 1;
            dst.width = dst.maxx - dst.minx + 1;
            // The coordinates are added as sums, which matches the running totals kept during
            // segmentation.
            dst.xc += src.xc;
            dst.yc += src.yc;

            // The slot is left null for CompactBlobs or for reuse.
            blobs[src.nID] = null;
        }

        /// <summary>
        /// Folds every one-pixel blob that has an enclosing blob into that blob. For example, a
        /// single-pixel pinhole inside a stroke becomes part of the stroke and takes its foreground
        /// flag.
        /// </summary>
        private void FilterTinyBlobs(ref ArrayList blobs, ref short[,] blobID)
        {
            for (int i = 0; i < blobs.Count; i++)
            {
                ImageAnalysis.Blob blob = (ImageAnalysis.Blob)blobs[i];
                // Blobs without a parent are kept even when tiny.
                if (blob != null && blob.pixels.Count == 1 && blob.parentID != -1)
                {
                    MergeBlobs(ref blobs, ref blobID, blob.parentID, blob.nID);
                }
            }
            CompactBlobs(ref blobs, ref blobID);
        }

        /// <summary>
        /// Moves the last non-null blob into the first null slot until every null lies past the
        /// last blob, then cuts the list at the first null. Example: [A, null, B, null, C] becomes
        /// [A, C, B, null, null], then [A, C, B].
        /// </summary>
        private void CompactBlobs(ref ArrayList blobs, ref short[,] blobID)
        {
            short emptyIndex = 0;
            short lastIndex = (short)(blobs.Count - 1);
            for (; ; )
            {
                // The search restarts from the previous hole, since earlier slots are already
                // filled.
                emptyIndex = (short)blobs.IndexOf(null, emptyIndex);
                if (emptyIndex == -1)
                    break;
                int found;
                for (found = lastIndex; found >= 0; found--)
                {
                    if (blobs[found] != null)
                        break;
                }
                if (found < 0)
                    break;
                lastIndex = (short)found;
                // The remaining holes are all past the last blob, so moving stops.
                if (emptyIndex > lastIndex)
                    break;
                MoveBlob(blobs, blobID, lastIndex, emptyIndex);
            }
            // Everything from the first null onward is null at this point, so RemoveRange drops
            // only empty slots.
            emptyIndex = (short)blobs.IndexOf(null);
            if (emptyIndex >= 0)
                blobs.RemoveRange(emptyIndex, blobs.Count - emptyIndex);
        }

        /// <summary>
        /// Moves a blob from slot src to slot dst. Its label-map pixels, its parent's child entry,
        /// its children's parentID and its own nID are all changed to match.
        /// </summary>
        private void MoveBlob(ArrayList blobs, short[,] blobID, short src, short dst)
        {
            ImageAnalysis.Blob blob = (ImageAnalysis.Blob)blobs[src];
            for (int i = 0; i < blob.pixels.Count; i++)
            {
                short y = ((Coordinates)blob.pixels[i]).y;
                short x = ((Coordinates)blob.pixels[i]).x;
                blobID[y, x] = dst;
            }
            short iParent = blob.parentID;
            if (iParent >= 0)
            {
                ImageAnalysis.Blob parent = (ImageAnalysis.Blob)blobs[iParent];
                // The parent's children array must already list src.
                int i = Array.IndexOf(parent.children, src);
                parent.children[i] = dst;
            }
            for (short i = 0; i < blob.nChildren; ++i)
            {
                ImageAnalysis.Blob child = (ImageAnalysis.Blob)blobs[blob.children[i]];
                child.parentID = dst;
            }
            blob.nID = dst;
            // The source slot is left null for CompactBlobs to trim.
            blobs[dst] = blobs[src];
            blobs[src] = null;
        }

        /// <summary>
        /// Returns the first foreground blob, in list order, whose sides differ by at most 40% of
        /// the longer side and whose bounding box covers at least half the image.
        /// </summary>
        private bool FindBoard(Array12<bool> image, ArrayList blobs, out ImageAnalysis.Blob boardBlob)
        {
            boardBlob = null;

            // Make sure board is approximately square and at least half image
            int height = image.GetLength2(0);
            int width = image.GetLength2(1);
            ImageAnalysis.Blob possibleBlob = null;
            bool bFound = false;
            for (int i = 0; i < blobs.Count && !bFound; ++i)
            {
                possibleBlob = (ImageAnalysis.Blob)blobs[i];
                if (possibleBlob.bForeground == false)
                    continue;
                // Example: a 300 by 400 box gives 100 / 400 = 0.25, which passes. A 200 by 400 box
                // gives 0.5, which is skipped.
                if ((double)
                    Math.Abs(possibleBlob.height - possibleBlob.width)
                    / Math.Max(possibleBlob.height, possibleBlob.width) > 0.4)
                    continue;
                // The test uses the bounding-box area, not the pixel count, so a grid of thin
                // lines can pass.
                if (possibleBlob.height * possibleBlob.width >= height * width / 2)
                    bFound = true;
            }
            // When nothing matched, boardBlob stays null.
            if (bFound)
                boardBlob = possibleBlob;
            return bFound;
        }

        /// <summary>
        /// Marks digit-sized foreground blobs as candidates, then unmarks those clearly shorter
        /// than the tallest dozen or so. erosion is derived from the survivors' average density and
        /// width.
        /// </summary>
        private void MarkCandidateBlobs(
            Array12<bool> bImage,
            ArrayList blobs,
            ImageAnalysis.Blob boardBlob,
            out int erosion)
        {
            // Restrict size to exclude intersection bits and grid lines:
            //   1) Height must be within about 3% - 9% of the board height.
            //   2) Density must be between 20% and 85%.
            // We also must be inside the board border.
            double totalDensity = 0;
            double totalWidth = 0;
            int candidateCount = 0;
            int[] heightHistogram = new int[201];
            for (int i = 0; i < blobs.Count; ++i)
            {
                ImageAnalysis.Blob blob = (ImageAnalysis.Blob)blobs[i];
                if (blob == null || blob.bForeground == false)
                    continue;
                // The bounds must lie strictly inside the board's bounds, so blobs touching the
                // board's outer edge are excluded.
                if (blob.minx <= boardBlob.minx || blob.maxx >= boardBlob.maxx)
                    continue;
                if (blob.miny <= boardBlob.miny || blob.maxy >= boardBlob.maxy)
                    continue;
                // Height must be more than 0.8 and less than 4 times the width.
                if (blob.height <= 0.8 * blob.width)
                    continue;
                if (blob.height >= 4.0 * blob.width)
                    continue;
                // Example: a board 450 pixels high allows heights over 13.05 and under 40.5, so 14
                // to 40.
                if (blob.height <= 0.029 * boardBlob.height)
                    continue;
                if (blob.height >= 0.09 * boardBlob.height)
                    continue;
                if (blob.Density <= 0.2 || blob.Density >= 0.85)
                    continue;
                // We finally have a candidate :)
                blob.bCandidate = true;
                // Bin index is height - 1, capped at 200.
                int heightIndex = Math.Min(blob.height - 1, 200);
                heightHistogram[heightIndex]++;
                candidateCount++;
                totalDensity += blob.Density;
                totalWidth += blob.width;
            }

            // Sanity check to eliminate candidates that are much shorter
            // than the tallest dozen or so candidates.
            int heightSum = 0;
            int goodHeight;
            // Counts candidates from the tallest bin downward until more than 12 are included.
            // goodHeight is then the bin where that happened, or 9 when the loop ran out.
            for (goodHeight = 199; goodHeight >= 10; goodHeight--)
            {
                heightSum += heightHistogram[goodHeight];
                if (heightSum > 12)
                    break;
            }
            // Example: goodHeight 40 gives heightLimit = min(36, 37) = 36, and candidates shorter
            // than 36 are unmarked.
            int heightLimit = Math.Min(goodHeight * 9 / 10, goodHeight - 3);
            for (int i = 0; i < blobs.Count; i++)
            {
                ImageAnalysis.Blob blob = (ImageAnalysis.Blob)blobs[i];
                if (blob == null || !blob.bCandidate || blob.height >= heightLimit)
                    continue;
                blob.bCandidate = false;
                totalDensity -= blob.Density;
                totalWidth -= blob.width;
                candidateCount--;
            }

            // Turns the totals into averages over the remaining candidates.
            totalDensity /= candidateCount;
            totalWidth /= candidateCount;

            // Example: average density 0.6875 and width 20 give (sqrt(1.25) - 1) * 10 = 1.18, so
            // one pass. Densities at or below 0.55 give zero or less, and no erosion.
            erosion = (int)((Math.Sqrt(totalDensity / 0.55) - 1) * totalWidth / 2);

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("Average density = {0}", totalDensity);
                CyviRo.Program.DebugWriteLine("Average width = {0}", totalWidth);
                CyviRo.Program.DebugWriteLine("Erosion = {0}", erosion);
            }
        }

        /// <summary>
        /// Runs erosion passes. Each pass clears any candidate-box pixel whose 3 by 3 neighborhood
        /// is not entirely foreground. Pixels outside candidate boxes are left unchanged.
        /// </summary>
        private void ErodeBlobs(ref Array12<bool> b, ArrayList blobs, int erosion)
        {
            for (int i = 0; i < erosion; i++)
            {
                Array12<bool> bNew = new Array12<bool>(
                    b.GetLength2(0),
                    b.GetLength2(1));
                // Each pass starts from a copy, so every test reads the image as it was before the
                // pass.
                Array.Copy(b.Array, bNew.Array, b.GetLength1(0));
                foreach (ImageAnalysis.Blob blob in blobs)
                {
                    if (!blob.bCandidate)
                        continue;
                    // Candidate boxes lie strictly inside the board box, so row ± 1 and col ± 1
                    // stay inside the image.
                    for (int row = blob.miny; row <= blob.maxy; row++)
                    {
                        for (int col = blob.minx; col <= blob.maxx; col++)
                        {
                            bNew[row, col] = (b[row - 1, col - 1] && b[row - 1, col] && b[row - 1, col + 1]
                                && b[row, col - 1] && b[row, col] && b[row, col + 1]
                                && b[row + 1, col - 1] && b[row + 1, col] && b[row + 1, col + 1]);
                        }
                    }
                }
                // The result is copied back into b's own array, so the caller's image object holds
                // the eroded pixels.
                Array.Copy(bNew.Array, b.Array, b.GetLength1(0));
            }
        }

        /// <summary>
        /// Tries to classify each candidate and returns the candidates that received a digit. Each
        /// blob's digit field is set as a side effect.
        /// </summary>
        private ArrayList RecognizeBlobs(
            Array12<bool> bImage,
            Array12<bool> bImage2,
            ArrayList blobs,
            ImageAnalysis.Blob boardBlob)
        {
            ArrayList recognizedBlobs = new ArrayList();
            for (int i = 0; i < blobs.Count; i++)
            {
                ImageAnalysis.Blob blob = (ImageAnalysis.Blob)blobs[i];
                if (blob != null && blob.bCandidate)
                {
                    if (CyviRo.MainForm.m_DebugRecognition)
                        CyviRo.Program.DebugWriteLine("Recognition Dump");
                    // Debug output follows the main form's flag.
                    if (RecognizeOneBlob(bImage2, blobs, blob, CyviRo.MainForm.m_DebugRecognition))
                    {
                        recognizedBlobs.Add(blob);
                    }
                    if (CyviRo.MainForm.m_DebugRecognition)
                    {
                        CyviRo.Program.DebugWriteLine(
                            "Blob {0} recognized as " + blob.digit.ToString(),
                            blob.nID);
                        CyviRo.Program.DebugWriteLine();
                        CyviRo.Program.DebugWriteLine();
                    }
                }
            }
            return recognizedBlobs;
        }

        /// <summary>
        /// Sets blob.digit and returns true when one of the ordered tests matches. The first match
        /// wins, so the order of the tests matters.
        /// </summary>
        private bool RecognizeOneBlob(
            Array12<bool> bImage2,  // The colorspace image suitable for the dump
            ArrayList blobs,            // Needed for selecting the main blob
            ImageAnalysis.Blob blob,
            bool bDump)
        {
            // Builds the tight bitmap first, so the many ContainsRelative calls below index an
            // array instead of searching the pixel list.
            blob.MakeImageArray();
            DumpBlob(blob, bImage2);

            // Each termination test reports whether a stroke ends in that corner region.
            bool bUL = UpperLeftTermination(blob);
            bool bUR = UpperRightTermination(blob);
            bool bLL = LowerLeftTermination(blob);
            bool bLR = LowerRightTermination(blob);
            // The Raw flags are the first-pass indent results, captured before extension and the
            // upper/lower cross-checks.
            GetAllIndentations(
                blob,
                out bool bULIndent,
                out bool bURIndent,
                out bool bLLIndent,
                out bool bLRIndent,
                out bool bULIndentRaw,
                out bool bURIndentRaw,
                out bool bLLIndentRaw,
                out bool bLRIndentRaw);
            bool bCenterLeftIndent = GetCenterLeftIndentation(blob);
            bool bVLine = HaveVerticalLine(blob);
            bool bHTop = HaveTopHorizontalLine(blob);
            bool bHMiddle = HaveMiddleHorizontalLine(blob);
            bool bHBottom = HaveBottomHorizontalLine(blob);
            bool bLeftCenterProjection = HaveLeftCenterProjection(blob);
            double upperLeftWhite = GetUpperLeftWhite(blob);
            int rightSideSlope = GetRightSideSlope(blob);
            int rightSideAngle = GetRightSideAngle(blob);
            int rightSideAngleOld = GetRightSideAngleOld(blob, out _);

            // Count how many child blobs were large enough to be "main"
            // compared with the largest one.
            int mainCount = 0;
            int largestID = -1;
            int largestCount = 0;
            // The children of a foreground digit are the background regions it encloses, that is
            // its holes. This loop finds the hole with the most pixels.
            for (int i = 0; i < blob.nChildren; i++)
            {
                ImageAnalysis.Blob childBlob = (ImageAnalysis.Blob)blobs[blob.children[i]];

                if (childBlob.pixels.Count > largestCount)
                {
                    largestCount = childBlob.pixels.Count;
                    largestID = childBlob.nID;
                }
            }
            for (int i = 0; i < blob.nChildren; i++)
            {
                ImageAnalysis.Blob childBlob = (ImageAnalysis.Blob)blobs[blob.children[i]];

                // Holes with at least a quarter of the largest hole's pixels are counted, so small
                // enclosed specks do not count.
                if (4 * childBlob.pixels.Count >= largestCount)
                {
                    mainCount++;
                }
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("bUL={0}  bUR={1}", bUL, bUR);
                CyviRo.Program.DebugWriteLine("bLL={0}  bLR={1}", bLL, bLR);
                CyviRo.Program.DebugWriteLine("upperLeftWhite = {0:F3}", upperLeftWhite);
                CyviRo.Program.DebugWriteLine("rightSideSlope = {0}", rightSideSlope);
                CyviRo.Program.DebugWriteLine("rightSideAngle = {0}", rightSideAngle);
                CyviRo.Program.DebugWriteLine(
                    "xc,yc = {0:F1},{1:F1}",
                    blob.xc - blob.minx, blob.yc - blob.miny);
            }

            // 8 TEST
            if (mainCount == 2)
            {
                // Two holes of comparable size are read as 8.
                blob.digit = 8;
                return true;
            }

            // 6, 4, or 9 TEST
            if (mainCount == 1)
            {
                ImageAnalysis.Blob childBlob;
                childBlob = (Blob)blobs[largestID];
                // The hole's vertical center is compared with the digit's. Example: digit rows
                // 100..139 center at 119, a hole in rows 122..134 centers at 128, so the hole sits
                // low.
                int mainBlobY = (childBlob.miny + childBlob.maxy) / 2;
                int dumpBlobY = (blob.miny + blob.maxy) / 2;
                // One low hole with a stroke ending at upper right is read as 6.
                if (bUR && mainBlobY > dumpBlobY)
                {
                    blob.digit = 6;
                    return true;
                }
                else if (bVLine && bHMiddle && upperLeftWhite > 0.08)
                {
                    blob.digit = 4;
                    return true;
                }
                else if (bLL && mainBlobY < dumpBlobY && upperLeftWhite < 0.08)
                {
                    blob.digit = 9;
                    return true;
                }
                // A single hole that matches none of the three tests leaves the blob unrecognized,
                // and no later test is tried.
                return false;
            }

            // 7 TEST
            if (bUL && bHTop && rightSideSlope == 1)
            {
                // Without holes, a stroke ending at upper left, a level top line and a right side
                // receding from top to bottom are read as 7.
                blob.digit = 7;
                return true;
            }

            // 3 TEST
            if (bULIndent && bLLIndent && bUL && bLL && bLeftCenterProjection)
            {
                // A 3 needs both left indents, both left terminations and a point jutting left at
                // the center.
                blob.digit = 3;
                return true;
            }

            // 1 TEST
            if (bUL && bVLine && !bHTop && rightSideSlope == 0)
            {
                // A 1 needs an upper-left ending, a full vertical line, no top bar and a right
                // side that is straight within the slope tolerance.
                blob.digit = 1;
                return true;
            }

            // Check for open regions in 2 and 5
            bool bTopOpenRight = false;
            bool bBottomOpenRight = false;
            // Looks for exactly two open gaps down the center column and checks which of them
            // reaches the right edge.
            bool bOpenRegion = CheckOpenRegions(
                blob,
                ref bTopOpenRight,
                ref bBottomOpenRight);
            // bTOR is true when the lower gap opens to the right and the upper one does not. bBOR
            // is true for the reverse.
            bool bTOR = !bTopOpenRight && bBottomOpenRight;
            bool bBOR = bTopOpenRight && !bBottomOpenRight;

            // 2 TEST
            if (bTOR && bUL && bLR && bCenterLeftIndent
                && !bLeftCenterProjection && rightSideSlope == -1)
            {
                // A 2 also needs a deep left indent in the middle band, no left projection and a
                // right side that is neither receding nor straight.
                blob.digit = 2;
                return true;
            }
            // 5 TEST
            if (bBOR && bURIndent && bLLIndent)
            {
                // A 5 needs the upper gap open to the right plus upper-right and lower-left
                // indents.
                blob.digit = 5;
                return true;
            }

            // 6 TEST
            if (bURIndentRaw && !bLLIndentRaw && !bLRIndentRaw)
            {
                // These fallbacks use the Raw indent flags, taken before the cross-checks could
                // move an indent between upper and lower.
                blob.digit = 6;
                return true;
            }

            // 9 TEST
            if (!bULIndentRaw && !bURIndentRaw && bLLIndentRaw)
            {
                blob.digit = 9;
                return true;
            }

            // 7 TEST
            if (bUL && bHTop && rightSideAngle < -10)
            {
                // A second 7 test uses the fitted right-side angle instead of the three-point
                // slope.
                blob.digit = 7;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the blob's size, density, bounds and an 'X'/'.' picture when the debug flag is
        /// set. bImage2 is not read.
        /// </summary>
        private void DumpBlob(ImageAnalysis.Blob blob, Array12<bool> bImage2)
        {
            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("Dumping blob {0}", blob.nID);
                CyviRo.Program.DebugWriteLine("HxW = {0}x{1}", blob.height, blob.width);
                CyviRo.Program.DebugWriteLine("Density = {0}", blob.Density);
                CyviRo.Program.DebugWriteLine("minx,maxx = {0},{1}", blob.minx, blob.maxx);
                CyviRo.Program.DebugWriteLine("miny,maxy = {0},{1}", blob.miny, blob.maxy);

                // MakeImageArray builds the bitmap only once, so this second call just returns.
                blob.MakeImageArray();
                for (int row = 0; row < blob.height; row++)
                {
                    string sLine = String.Empty;
                    for (int col = 0; col < blob.width; col++)
                        sLine += (blob.bImage[row, col] ? 'X' : '.');
                    CyviRo.Program.DebugWriteLine(sLine);
                }
            }
        }

        /// <summary>
        /// True when some column from 2 up to width - 2 is filled on every row except the first and
        /// the last.
        /// </summary>
        private bool HaveVerticalLine(ImageAnalysis.Blob blob)
        {
            for (int col = 2; col < blob.width - 1; col++)
            {
                bool bLine = true;
                for (int row = 1; row < blob.height - 1; row++)
                {
                    if (!blob.ContainsRelative(row, col))
                    {
                        bLine = false;
                        break;
                    }
                }
                if (bLine)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Measures how far the top bar deviates from level. The fit uses only the rows above the
        /// point where the right stroke's width stops matching its width around the middle.
        /// </summary>
        private bool CheckTopHorizontalLineAngle(ImageAnalysis.Blob blob)
        {
            // We estimate the width of the right edge around the middle,
            // using three rows so single gaps are fine.
            // Then we move up until the width changes noticeably.
            // Finally, we fit only the top rows.
            int firstCol, lastCol;
            // Averaging three middle rows lets one row with a gap shift the reference width less.
            int rowBestGuess = blob.height / 2;
            int w2 = GetRightWidth(blob, rowBestGuess + 1, out firstCol, out lastCol);
            int w0 = GetRightWidth(blob, rowBestGuess - 1, out firstCol, out lastCol);
            int w1 = GetRightWidth(blob, rowBestGuess, out firstCol, out lastCol);
            double wTop = (w0 + w1 + w2) / 3.0;
            int numRows = rowBestGuess;
            // Walks up one row at a time. numRows ends at the first row whose right-run width
            // differs from the average by more than 2, or at 0 when none does.
            while (numRows > 0)
            {
                int w = GetRightWidth(blob, numRows - 1, out firstCol, out lastCol);
                numRows--;
                if (Math.Abs(w - wTop) > 2)
                    break;
            }

            Utilities.BestFitLine line = new Utilities.BestFitLine();
            // Every foreground pixel in rows 0..numRows goes into the fit, so the top bar
            // dominates it.
            for (int row = 0; row <= numRows; row++)
            {
                for (int col = 0; col < blob.width; col++)
                {
                    if (blob.ContainsRelative(row, col))
                        line.AddPoint(col, row);
                }
            }
            // Angles above 90 are shifted down by 180 so they center on zero. Within 10 degrees
            // either way counts as level.
            int angle = line.GetAngle();
            if (angle > 90)
                angle -= 180;

            CyviRo.Program.DebugWriteLine(
                    "HTop angle = {0}; {1} rows", angle, numRows + 1);
            return (Math.Abs(angle) < 10);
        }

        /// <summary>
        /// Checks the top three rows for one at least 75% filled, then confirms that the top
        /// strokes are level.
        /// </summary>
        private bool HaveTopHorizontalLine(ImageAnalysis.Blob blob)
        {
            double ratio = 0;
            for (int row = 0; row <= 2; row++)
            {
                int count = 0;
                for (int col = 0; col < blob.width; col++)
                {
                    if (blob.ContainsRelative(row, col))
                        count++;
                }
                ratio = (double)count / blob.width;
                if (ratio >= 0.75)
                {
                    CyviRo.Program.DebugWriteLine(
                        "HTop initial = true; ratio = {0:F3}", ratio);
                    return CheckTopHorizontalLineAngle(blob);
                }
            }
            CyviRo.Program.DebugWriteLine(
                "HTop = false; ratio = {0:F3}", ratio);
            return false;
        }

        /// <summary>
        /// True when some row between half and three quarters of the height is filled from column 2
        /// to width - 3.
        /// </summary>
        private bool HaveMiddleHorizontalLine(ImageAnalysis.Blob blob)
        {
            for (int row = blob.height / 2; row <= blob.height * 3 / 4; row++)
            {
                bool bLine = true;
                for (int col = 2; col < blob.width - 2; col++)
                {
                    if (!blob.ContainsRelative(row, col))
                    {
                        bLine = false;
                        break;
                    }
                }
                if (bLine)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same full-row test on the bottom three rows.
        /// </summary>
        private bool HaveBottomHorizontalLine(ImageAnalysis.Blob blob)
        {
            for (int row = blob.height - 1; row >= blob.height - 3; row--)
            {
                bool bLine = true;
                for (int col = 2; col < blob.width - 2; col++)
                {
                    if (!blob.ContainsRelative(row, col))
                    {
                        bLine = false;
                        break;
                    }
                }
                if (bLine)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Detects a point on the left edge near the vertical middle from which the stroke recedes
        /// rightward both above and below, like the middle cusp of a 3.
        /// </summary>
        private bool HaveLeftCenterProjection(ImageAnalysis.Blob blob)
        {
            // Find the leftmost pixel in the center lines.
            int rows = blob.height / 5;
            // Example: height 40 gives rows = 8 and a band from row 16 to row 24.
            int centerMin = blob.height / 2 - rows / 2;
            int centerMax = blob.height / 2 + (rows - rows / 2);
            // Sized to centerMax + 1 so it can be indexed directly by row. Entries below centerMin
            // are unused.
            int[] nLeft = new int[centerMax + 1];
            int row, col;
            for (row = centerMin; row <= centerMax; row++)
            {
                nLeft[row] = GetLeftmostPixelFromRight(blob, row);
            }
            // We know a neighbor overlaps by at least one pixel
            // Move the one that has an edge pixel only when they overlap.
            for (row = centerMin + 1; row <= centerMax; row++)
            {
                // When rows meet only diagonally, the upper row's value is first moved left to a
                // pixel touching the next row. The lower row's value is then adjusted the same way
                // toward the upper row.
                int rowA = row - 1;
                int colA = nLeft[rowA];
                int colB = nLeft[row];
                for (int ctemp = Math.Max(colB - 1, 0); ctemp < colA; ctemp++)
                {
                    if (!blob.ContainsRelative(rowA, ctemp))
                        continue;
                    if (!blob.ContainsRelative(row, ctemp + 1))
                        continue;
                    nLeft[rowA] = ctemp;
                    break;
                }
                colA = nLeft[rowA];
                colB = nLeft[row];
                for (int ctemp = Math.Max(colA - 1, 0); ctemp < colB; ctemp++)
                {
                    if (!blob.ContainsRelative(row, ctemp))
                        continue;
                    if (!blob.ContainsRelative(rowA, ctemp + 1))
                        continue;
                    nLeft[row] = ctemp;
                    break;
                }
            }

            // Find the absolute left limit
            int xStart = 1000;
            int startRow = 0;
            // xStart is the leftmost column in the band, and startRow the first row where it
            // occurs.
            for (row = centerMin; row <= centerMax; row++)
            {
                if (nLeft[row] < xStart)
                {
                    xStart = nLeft[row];
                    startRow = row;
                }
            }

            // Verify left line direction on short line
            int xMax = -1;
            // Follows the left edge down for `rows` rows. It slides left while filled and right
            // until filled, returns false on a row with nothing at or right of the path, and keeps
            // the largest column in xMax.
            col = xStart;
            for (row = startRow + 1; row <= startRow + rows; row++)
            {
                while (col > 0 && blob.ContainsRelative(row, col - 1))
                    col--;
                while (col < blob.width - 1 && !blob.ContainsRelative(row, col))
                    col++;
                if (!blob.ContainsRelative(row, col))
                    return false;
                if (col > xMax)
                    xMax = col;
            }

            // Verify right line direction on short line
            int xMin = -1;
            // The same trace upward. xMin also keeps the largest column reached.
            col = xStart;
            for (row = startRow - 1; row >= startRow - rows; row--)
            {
                while (col > 0 && blob.ContainsRelative(row, col - 1))
                    col--;
                while (col < blob.width - 1 && !blob.ContainsRelative(row, col))
                    col++;
                if (!blob.ContainsRelative(row, col))
                    return false;
                if (col > xMin)
                    xMin = col;
            }

            // Both traces must move at least 3 columns right of xStart.
            return ((xMax - xStart) >= 3 && !(xMin - xStart < 3));
        }

        /// <summary>
        /// Finds the rightmost filled pixel in the row, then moves left to the start of that run.
        /// An empty row gives 0.
        /// </summary>
        private int GetLeftmostPixelFromRight(ImageAnalysis.Blob blob, int row)
        {
            int col = blob.width - 1;
            while (col > 0 && !blob.ContainsRelative(row, col))
                col--;
            while (col > 0 && blob.ContainsRelative(row, col - 1))
                col--;
            return col;
        }

        /// <summary>
        /// Measures the rightmost run of filled pixels in a row. An empty row reports width 1 at
        /// column 0.
        /// </summary>
        private int GetRightWidth(
            ImageAnalysis.Blob blob,
            int row,
            out int firstCol,
            out int lastCol)
        {
            lastCol = blob.width - 1;
            while (lastCol > 0 && !blob.ContainsRelative(row, lastCol))
                lastCol--;
            firstCol = lastCol;
            while (firstCol > 0 && blob.ContainsRelative(row, firstCol - 1))
                firstCol--;
            return (lastCol - firstCol + 1);
        }

        /// <summary>
        /// Counts leading empty pixels per row from the top until a row's first filled pixel is at
        /// column 2 or less. Returns the count as a fraction of the bounding box. Example: 20 by 40
        /// with five rows starting at column 12 and then one at column 2 gives 62 / 800 = 0.0775.
        /// </summary>
        private double GetUpperLeftWhite(ImageAnalysis.Blob blob)
        {
            int numWhiteCorners = 0;
            for (int row = 0; row < blob.height; row++)
            {
                int col;
                for (col = 0; col < blob.width; col++)
                {
                    if (blob.ContainsRelative(row, col))
                        break;
                    numWhiteCorners++;
                }
                if (col <= 2)
                    break;
            }
            return (double)numWhiteCorners / (blob.height * blob.width);
        }

        /// <summary>
        /// Compares the rightmost filled column at row 1, at three quarters of the height less one,
        /// and at the row halfway between. Returns 1 when the side recedes leftward going down, 0
        /// when all three agree, and -1 otherwise.
        /// </summary>
        private int GetRightSideSlope(ImageAnalysis.Blob blob)
        {
            // Use difference of column max as measure of slope
            int row1 = 1;
            // Example: height 40 gives rows 1, 15 and 29.
            int row3 = blob.height * 3 / 4 - 1;
            int row2 = (row1 + row3) / 2;
            int col1, col2, col3;
            for (col1 = blob.width - 1; col1 > 0; col1--)
            {
                if (blob.ContainsRelative(row1, col1))
                    break;
            }
            for (col2 = blob.width - 1; col2 > 0; col2--)
            {
                if (blob.ContainsRelative(row2, col2))
                    break;
            }
            for (col3 = blob.width - 1; col3 > 0; col3--)
            {
                if (blob.ContainsRelative(row3, col3))
                    break;
            }
            // Example: width 24 gives a tolerance of 4 columns. Top 20, middle 16, bottom 12
            // differ by 8 > 4 and decrease strictly, giving 1.
            int norm = Math.Max(2, blob.width / 6);
            if (col1 - col3 > norm && col1 > col2 && col2 > col3)
                return 1;
            if (Math.Abs(col1 - col2) < norm
                && Math.Abs(col1 - col3) < norm
                && Math.Abs(col2 - col3) < norm)
                return 0;
            return -1;
        }

        /// <summary>
        /// Fits a line to the right stroke over the rows around the middle where its run width
        /// stays within 2 of the middle average.
        /// </summary>
        private int GetRightSideAngle(ImageAnalysis.Blob blob)
        {
            // Fit a line to the right side section of consistent width
            // around the middle row.
            int firstCol, lastCol;
            int rowBestGuess = blob.height / 2;
            int w2 = GetRightWidth(blob, rowBestGuess + 1, out firstCol, out lastCol);
            int w0 = GetRightWidth(blob, rowBestGuess - 1, out firstCol, out lastCol);
            int w1 = GetRightWidth(blob, rowBestGuess, out firstCol, out lastCol);
            double wTop = (w0 + w1 + w2) / 3.0;
            int rowTop;
            // Stops at the first row above, and then the first row below, whose width differs.
            // Those outer rows stay inside the fitted range.
            for (rowTop = rowBestGuess; rowTop > 0; rowTop--)
            {
                int w = GetRightWidth(blob, rowTop - 1, out firstCol, out lastCol);
                if (Math.Abs(w - wTop) > 2)
                        break;
            }
            int rowBottom;
            for (rowBottom = rowBestGuess; rowBottom < blob.height - 1; rowBottom++)
            {
                int w = GetRightWidth(blob, rowBottom + 1, out firstCol, out lastCol);
                if (Math.Abs(w - wTop) > 2)
                        break;
            }

            // Each row adds its whole right run to the fit.
            Utilities.BestFitLine line = new Utilities.BestFitLine();
            for (int row = rowTop; row <= rowBottom; row++)
            {
                GetRightWidth(blob, row, out firstCol, out lastCol);
                line.AddHLine(firstCol, lastCol, row);
            }
            // 90 is subtracted so that an angle of 90 from the fit reads as 0. The 7 test accepts
            // values below -10.
            return line.GetAngle() - 90;
        }

        /// <summary>
        /// Scans down the center column for the pattern filled, gap, filled, gap, filled, with
        /// nothing filled below that. The ref flags report whether each gap reaches the right edge
        /// by a straight white line. Returns false, leaving the flags untouched, when the column
        /// shows a different pattern.
        /// </summary>
        private bool CheckOpenRegions(
            ImageAnalysis.Blob blob,
            ref bool bTopRegionOpenToRight,
            ref bool bBottomRegionOpenToRight)
        {
            // Search down the center of the blob for two ranges of open pixels.
            // Return false if the pattern of filled and open rows does not match.
            int midcol = blob.width / 2;
            int row;
            int topFilled = -1;
            for (row = 0; row < blob.height; row++)
            {
                if (blob.ContainsRelative(row, midcol))
                {
                    topFilled = row;
                    break;
                }
            }
            if (topFilled < 0)
                return false;
            int topOpen = -1;
            for (row = topFilled + 1; row < blob.height; row++)
            {
                if (!blob.ContainsRelative(row, midcol))
                {
                    topOpen = row;
                    break;
                }
            }
            if (topOpen < 0)
                return false;
            int toplimit = -1;
            for (row = topOpen + 1; row < blob.height; row++)
            {
                if (blob.ContainsRelative(row, midcol))
                {
                    toplimit = row - 1;
                    break;
                }
            }
            if (toplimit < 0)
                return false;
            int bottomOpen = -1;
            // The search for the next gap starts two rows below toplimit, so the filled row found
            // there is skipped.
            for (row = toplimit + 2; row < blob.height; row++)
            {
                if (!blob.ContainsRelative(row, midcol))
                {
                    bottomOpen = row;
                    break;
                }
            }
            if (bottomOpen < 0)
                return false;
            int bottomlimit = -1;

            for (row = bottomOpen + 1; row < blob.height; row++)
            {
                if (blob.ContainsRelative(row, midcol))
                {
                    bottomlimit = row - 1;
                    break;
                }
            }
            if (bottomlimit < 0)
                return false;
            // belowBottom stays at height when the last filled run reaches the bottom edge.
            int belowBottom = blob.height;
            for (row = bottomlimit + 2; row < blob.height; row++)
            {
                if (!blob.ContainsRelative(row, midcol))
                {
                    belowBottom = row;
                    break;
                }
            }
            // Any filled pixel after the last filled run means more than two gaps, which is
            // rejected.
            for (row = belowBottom; row < blob.height; row++)
            {
                if (blob.ContainsRelative(row, midcol))
                {
                    return false;
                }
            }

            // Check whether a straight line from the middle of each open
            // region to the right edge stays white
            int topy = (toplimit + topOpen) / 2;
            // Each gap is probed from its middle row.
            int bottomy = (bottomlimit + bottomOpen) / 2;
            bTopRegionOpenToRight = false;
            bBottomRegionOpenToRight = false;
            // Targets rows within halfWidth of the gap's middle, clamped to the blob. Example:
            // width 21 gives midcol 10, halfWidth 10, and targets from topy - 10 to topy + 9.
            int halfWidth = blob.width - 1 - midcol;
            for (int targetRow = topy - halfWidth; targetRow < topy + halfWidth; targetRow++)
            {
                int endRow = ForceInBounds(targetRow, 0, blob.height - 1);
                if (LineIsWhite(blob, midcol, topy, blob.width - 1, endRow))
                    bTopRegionOpenToRight = true;
            }
            for (int targetRow = bottomy - halfWidth; targetRow < bottomy + halfWidth; targetRow++)
            {
                int endRow = ForceInBounds(targetRow, 0, blob.height - 1);
                if (LineIsWhite(blob, midcol, bottomy, blob.width - 1, endRow))
                    bBottomRegionOpenToRight = true;
            }

            return true;
        }

        /// <summary>
        /// Clamps n into nMin..nMax.
        /// </summary>
        private int ForceInBounds(int n, int nMin, int nMax)
        {
            if (n < nMin)
                return nMin;
            if (n > nMax)
                return nMax;
            return n;
        }

        /// <summary>
        /// True when no filled pixel lies on the line, sampled once per column. The endpoints are
        /// swapped if needed so that x1 &lt;= x2.
        /// </summary>
        private bool LineIsWhite(
            ImageAnalysis.Blob blob,
            int x1, int y1,
            int x2, int y2)
        {
            if (x1 > x2)
            {
                int nSwap = x1;
                x1 = x2;
                x2 = nSwap;
                nSwap = y1;
                y1 = y2;
                y2 = nSwap;
            }
            for (int col = x1; col <= x2; col++)
            {
                // The row is interpolated and truncated toward y1.
                int row = y1 + (int)((float)(col - x1) / (x2 - x1) * (y2 - y1));
                if (blob.ContainsRelative(row, col))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the right stroke's tilt from vertical, in degrees within -90..90, from a
        /// principal-axis fit over the rows of consistent right-run width. fit returns the mean
        /// absolute distance of each row's run center from the axis.
        /// </summary>
        private int GetRightSideAngleOld(ImageAnalysis.Blob blob, out double fit)
        {
            // Find the bounds of a consistent width right side section
            // around the middle row, then fit a line to it by least squares.
            int firstCol, lastCol;
            int rowBest = blob.height / 2;
            int wRight = GetRightWidth(blob, rowBest, out firstCol, out lastCol);
            int row;
            int rowTop;
            for (rowTop = rowBest; rowTop > 0; rowTop--)
            {
                int w = GetRightWidth(blob, rowTop - 1, out firstCol, out lastCol);
                if (Math.Abs(w - wRight) > 2)
                    break;
            }
            int rowBottom;
            for (rowBottom = rowBest; rowBottom < blob.height - 1; rowBottom++)
            {
                int w = GetRightWidth(blob, rowBottom + 1, out firstCol, out lastCol);
                if (Math.Abs(w - wRight) > 2)
                    break;
            }

            // Sized by rowBottom so it can be indexed directly by row.
            double[] xmid = new double[rowBottom + 1];
            int n = 0;
            double sx = 0, sy = 0;
            double sxx = 0, sxy = 0, syy = 0;
            for (row = rowTop; row <= rowBottom; row++)
            {
                int rightWidth = GetRightWidth(blob, row, out firstCol, out lastCol);
                xmid[row] = (firstCol + lastCol) / 2.0;
                int f1 = firstCol - 1;
                n += rightWidth;
                // Closed-form sums over a run. Example: run 3..5 gives f1 = 2, sumX = 30 - 6 = 24,
                // so sx gains 12 = 3 + 4 + 5, and sxx gains (330 - 30) / 6 = 50 = 9 + 16 + 25.
                int sumX = lastCol * (lastCol + 1) - f1 * (f1 + 1);
                sx += sumX / 2.0;
                sy += rightWidth * row;
                sxx += (lastCol * (lastCol + 1) * (2 * lastCol + 1)
                    - f1 * (f1 + 1) * (2 * f1 + 1)) / 6.0;
                syy += rightWidth * row * row;
                // Both products are even, so sumX is even and the integer halving is exact.
                sxy += row * sumX / 2;
            }
            double avgX = sx / n;
            double avgY = sy / n;

            // Compute the eigenvalues of the scatter matrix.
            sxx -= n * avgX * avgX;
            syy -= n * avgY * avgY;
            sxy -= n * avgX * avgY;
            // l1 and l3 are the roots of l^2 + lbq * l + lcq = 0, the eigenvalues of the 2 by 2
            // scatter matrix.
            double lbq = -(sxx + syy);
            double lcq = -(sxy * sxy - sxx * syy);
            double l1 = (-lbq + Math.Sqrt(lbq * lbq - 4 * lcq)) / 2;
            double l3 = (-lbq - Math.Sqrt(lbq * lbq - 4 * lcq)) / 2;

            // Iterate to get the principal eigenvector
            double angleV1X = -0.7071;
            double angleV1Y = 0.7071;
            double angleV3X = 0;
            double angleV3Y = 0;
            // Power iteration from a diagonal start. It stops after 100 steps or once the
            // direction changes by less than 0.01, and converges toward the axis of greatest
            // spread.
            for (int iteration = 1; iteration <= 100; iteration++)
            {
                angleV3X = sxx * angleV1X + sxy * angleV1Y;
                angleV3Y = sxy * angleV1X + syy * angleV1Y;
                double dnorm = Math.Sqrt(angleV3X * angleV3X + angleV3Y * angleV3Y);
                angleV3X /= dnorm;
                angleV3Y /= dnorm;
                if (Math.Abs(angleV3X - angleV1X) + Math.Abs(angleV3Y - angleV1Y) < 0.01)
                    break;
                angleV1X = angleV3X;
                angleV1Y = angleV3Y;
            }

            double vec3X = sxx * angleV1X + sxy * angleV1Y;
            double vec3Y = sxy * angleV1X + syy * angleV1Y;
            double error = Math.Sqrt(vec3X * vec3X + vec3Y * vec3Y);
            double lambda1 = error / l1;

            // Rotate 90 degrees to get the angle from the vertical.
            int angle = (int)Math.Round(Math.Atan2(angleV3Y, angleV3X) * 180 / Math.PI);
            angle = 90 - angle;
            // Folds into -90..90, so that opposite eigenvector signs give the same angle. Example:
            // -30 gives 330 mod 180 = 150, and 150 - 180 = -30.
            Math.DivRem(360 + angle, 180, out angle);
            if (angle > 90)
                angle -= 180;

            double curve = 0;
            double error2 = 0;
            for (int iy = rowTop; iy <= rowBottom; iy++)
            {
                double angularDist = angleV3X * (xmid[iy] - avgX) + angleV3Y
                    * (iy - avgY);
                curve += Math.Abs(angularDist);
                angularDist = angleV3Y * (xmid[iy] - avgX) - angleV3X * (iy - avgY);
                error2 += Math.Abs(angularDist);
            }
            fit = error2 / (rowBottom - rowTop + 1);
            return angle;
        }

        /// <summary>
        /// Starts at the topmost filled pixel of the middle column and follows the stroke right and
        /// down. True if the walk ends in the upper half right of center. A second test accepts a
        /// right-half pixel in row 0 whose stroke stays within the top fifth.
        /// </summary>
        private bool UpperRightTermination(ImageAnalysis.Blob blob)
        {
            // Find the topmost pixel in the middle column, then follow
            // the stroke right and down until it stabilizes.
            int midCol = blob.width / 2;
            int row;
            // When the middle column is empty the start row is height - 1.
            for (row = 0; row < blob.height - 1 && !blob.ContainsRelative(row, midCol); row++)
                ;
            int rowLast, colLast;
            // Each step extends right along the row, then drops a row if possible. When stuck, it
            // steps one column left and falls as far as it can, and stops when that gains no row.
            for (; ; )
            {
                rowLast = row;
                colLast = midCol;
                while (midCol < blob.width - 1 && blob.ContainsRelative(row, midCol + 1))
                    midCol++;
                if (row < blob.height - 1 && blob.ContainsRelative(row + 1, midCol))
                    row++;
                if (midCol == colLast && row == rowLast)
                {
                    if (midCol > 0)
                        midCol--;
                    while (row < blob.height - 1 && blob.ContainsRelative(row + 1, midCol))
                        row++;
                    if (row == rowLast)
                        break;
                }
            }
            if (row < blob.height / 2 && midCol > blob.width / 2)
                return true;

            // We will also accept a horizontal line on the top,
            // starting from the topmost row in the right half.
            midCol = blob.width - 1;
            row = 0;
            // Finds the rightmost filled pixel in row 0, searching no further left than the
            // middle.
            for (; midCol > blob.width / 2 && !blob.ContainsRelative(row, midCol); midCol--)
                ;
            if (!blob.ContainsRelative(row, midCol))
                return false;
            // The walk must stop before a fifth of the height. Example: height 40 gives a limit of
            // row 8.
            int rowLimit = blob.height / 5;
            while (row < rowLimit)
            {
                rowLast = row;
                colLast = midCol;
                while (midCol < blob.width - 1 && blob.ContainsRelative(row, midCol + 1))
                    midCol++;
                if (blob.ContainsRelative(row + 1, midCol))
                    row++;
                if (midCol == colLast && row == rowLast)
                    break;
            }
            return (row < rowLimit);
        }

        /// <summary>
        /// Mirror of UpperRightTermination: follows the stroke left and down, and accepts an end in
        /// the upper half left of center or a row-0 stroke in the left half confined to the top
        /// fifth.
        /// </summary>
        private bool UpperLeftTermination(ImageAnalysis.Blob blob)
        {
            // Find the topmost pixel in the middle column, then follow
            // the stroke left and down until it stabilizes.
            int midCol = blob.width / 2;
            int row;
            for (row = 0; row < blob.height - 1 && !blob.ContainsRelative(row, midCol); row++)
                ;
            int rowLast, colLast;
            for (; ; )
            {
                rowLast = row;
                colLast = midCol;
                while (midCol > 0 && blob.ContainsRelative(row, midCol - 1))
                    midCol--;
                if (row < blob.height - 1 && blob.ContainsRelative(row + 1, midCol))
                    row++;
                if (midCol == colLast && row == rowLast)
                {
                    if (midCol < blob.width - 1)
                        midCol++;
                    while (row < blob.height - 1 && blob.ContainsRelative(row + 1, midCol))
                        row++;
                    if (row == rowLast)
                        break;
                }
            }
            if (row < blob.height / 2 && midCol < blob.width / 2)
                return true;

            // We will also accept a horizontal line on the top,
            // starting from the topmost row in the left half.
            midCol = 0;
            row = 0;
            for (; midCol < blob.width / 2 && !blob.ContainsRelative(row, midCol); midCol++)
                ;
            if (!blob.ContainsRelative(row, midCol))
                return false;
            int rowLimit = blob.height / 5;
            while (row < rowLimit)
            {
                rowLast = row;
                colLast = midCol;
                while (midCol > 0 && blob.ContainsRelative(row, midCol - 1))
                    midCol--;
                if (blob.ContainsRelative(row + 1, midCol))
                    row++;
                if (midCol == colLast && row == rowLast)
                    break;
            }
            return (row < rowLimit);
        }

        /// <summary>
        /// Mirror of UpperRightTermination from the bottom: starts at the lowest filled pixel of
        /// the middle column and follows right and up. It accepts an end in the lower half right of
        /// center, or a bottom-row stroke confined to the bottom fifth.
        /// </summary>
        private bool LowerRightTermination(ImageAnalysis.Blob blob)
        {
            // Find the lowest pixel in the middle column, then follow
            // the stroke right and up until it stabilizes.
            int midCol = blob.width / 2;
            int row;
            for (row = blob.height - 1; row > 0 && !blob.ContainsRelative(row, midCol); row--)
                ;
            int rowLast, colLast;
            for (; ; )
            {
                rowLast = row;
                colLast = midCol;
                while (midCol < blob.width - 1 && blob.ContainsRelative(row, midCol + 1))
                    midCol++;
                if (row > 0 && blob.ContainsRelative(row - 1, midCol))
                    row--;
                if (midCol == colLast && row == rowLast)
                {
                    if (midCol > 0)
                        midCol--;
                    while (row > 0 && blob.ContainsRelative(row - 1, midCol))
                        row--;
                    if (row == rowLast)
                        break;
                }
            }
            if (row > blob.height / 2 && midCol > blob.width / 2)
                return true;

            // We will also do a bottom horizontal line check
            midCol = blob.width - 1;
            row = blob.height - 1;
            for (; midCol > blob.width / 2 && !blob.ContainsRelative(row, midCol); midCol--)
                ;
            if (!blob.ContainsRelative(row, midCol))
                return false;
            int rowLimit = blob.height - blob.height / 5;
            while (row > rowLimit)
            {
                rowLast = row;
                colLast = midCol;
                while (midCol < blob.width - 1 && blob.ContainsRelative(row, midCol + 1))
                    midCol++;
                if (blob.ContainsRelative(row - 1, midCol))
                    row--;
                if (midCol == colLast && row == rowLast)
                    break;
            }
            return (row > rowLimit);
        }

        /// <summary>
        /// Mirror of LowerRightTermination to the left: follows the stroke left and up, and accepts
        /// an end in the lower half left of center or a bottom-row stroke in the left half.
        /// </summary>
        private bool LowerLeftTermination(ImageAnalysis.Blob blob)
        {
            // Find the lowest pixel in the middle column, then follow
            // the stroke left and up until it stabilizes.
            int midCol = blob.width / 2;
            int row;
            for (row = blob.height - 1; row > 0 && !blob.ContainsRelative(row, midCol); row--)
                ;
            int rowLast, colLast;
            for (; ; )
            {
                rowLast = row;
                colLast = midCol;
                while (midCol > 0 && blob.ContainsRelative(row, midCol - 1))
                    midCol--;
                if (row > 0 && blob.ContainsRelative(row - 1, midCol))
                    row--;
                if (midCol == colLast && row == rowLast)
                {
                    if (midCol < blob.width - 1)
                        midCol++;
                    while (row > 0 && blob.ContainsRelative(row - 1, midCol))
                        row--;
                    if (row == rowLast)
                        break;
                }
            }
            if (row > blob.height / 2 && midCol < blob.width / 2)
                return true;

            // We will also accept a horizontal line on the bottom
            midCol = 0;
            row = blob.height - 1;
            for (; midCol < blob.width / 2 && !blob.ContainsRelative(row, midCol); midCol++)
                ;
            if (!blob.ContainsRelative(row, midCol))
                return false;
            int rowLimit = blob.height - blob.height / 5;
            while (row > rowLimit)
            {
                rowLast = row;
                colLast = midCol;
                while (midCol > 0 && blob.ContainsRelative(row, midCol - 1))
                    midCol--;
                if (blob.ContainsRelative(row - 1, midCol))
                    row--;
                if (midCol == colLast && row == rowLast)
                    break;
            }
            return (row > rowLimit);
        }

        /// <summary>
        /// Finds indents in all four corners, refines each to its deepest row and column, and moves
        /// indents that landed on the wrong side of the middle. The Raw outputs keep the first-pass
        /// flags.
        /// </summary>
        private void GetAllIndentations(
            ImageAnalysis.Blob blob,
            out bool bULIndent,
            out bool bURIndent,
            out bool bLLIndent,
            out bool bLRIndent,
            out bool bULIndentRaw,
            out bool bURIndentRaw,
            out bool bLLIndentRaw,
            out bool bLRIndentRaw)
        {
            int upperLeftRow, upperRightRow, lowerLeftRow, lowerRightRow;
            int upperLeftCol = -1;
            int upperRightCol = -1;
            int lowerLeftCol = -1;
            int lowerRightCol = -1;

            GetUpperIndentations(blob,
                out bULIndent,
                out bURIndent,
                out upperLeftRow,
                out upperRightRow);
            // The flags are captured here, before extension and the cross-checks below can change
            // them.
            bULIndentRaw = bULIndent;
            bURIndentRaw = bURIndent;
            ExtendUpperIndentations(blob,
                bULIndent,
                bURIndent,
                ref upperLeftRow,
                ref upperRightRow,
                ref upperLeftCol,
                ref upperRightCol);
            GetLowerIndentations(blob,
                out bLLIndent,
                out bLRIndent,
                out lowerLeftRow,
                out lowerRightRow);
            bLLIndentRaw = bLLIndent;
            bLRIndentRaw = bLRIndent;
            ExtendLowerIndentations(blob,
                bLLIndent,
                bLRIndent,
                ref lowerLeftRow,
                ref lowerRightRow,
                ref lowerLeftCol,
                ref lowerRightCol);

            // Cross-checks between upper and lower left and right rows
            // to get rid of noise and unwanted terminations
            if (bLLIndent && lowerLeftRow <= blob.height / 2)
            {
                // An indent found from below whose deepest row is at or above the middle is
                // treated as an upper one. Example: height 40 makes rows up to 20 count as upper,
                // and upper rows from 20 on count as lower.
                bLLIndent = false;
                if (!bULIndent)
                {
                    bULIndent = true;
                    upperLeftRow = lowerLeftRow;
                    upperLeftCol = lowerLeftCol;
                }
            }
            if (bULIndent && upperLeftRow >= blob.height - blob.height / 2)
            {
                // The reverse move uses height - height / 2, which is the same middle for even
                // heights and one row lower for odd ones.
                bULIndent = false;
                if (!bLLIndent)
                {
                    bLLIndent = true;
                    lowerLeftRow = upperLeftRow;
                    lowerLeftCol = upperLeftCol;
                }
            }
            if (bLRIndent && lowerRightRow <= blob.height / 2)
            {
                bLRIndent = false;
                if (!bURIndent)
                {
                    bURIndent = true;
                    upperRightRow = lowerRightRow;
                    upperRightCol = lowerRightCol;
                }
            }
            if (bURIndent && upperRightRow >= blob.height - blob.height / 2)
            {
                bURIndent = false;
                if (!bLRIndent)
                {
                    bLRIndent = true;
                    lowerRightRow = upperRightRow;
                    lowerRightCol = upperRightCol;
                }
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("Final upper indent data:");
                CyviRo.Program.DebugWriteLine("    bULIndent={0}  bURIndent={1}", bULIndent, bURIndent);
                CyviRo.Program.DebugWriteLine("    3: upperLeftRow={0}  upperRightRow={1}", upperLeftRow, upperRightRow);
                CyviRo.Program.DebugWriteLine("    3: upperLeftCol={0}  upperRightCol={1}", upperLeftCol, upperRightCol);

                CyviRo.Program.DebugWriteLine("Final lower indent data:");
                CyviRo.Program.DebugWriteLine("    bLLIndent={0}  bLRIndent={1}", bLLIndent, bLRIndent);
                CyviRo.Program.DebugWriteLine("    3: lowerLeftRow={0}  lowerRightRow={1}", lowerLeftRow, lowerRightRow);
                CyviRo.Program.DebugWriteLine("    3: lowerLeftCol={0}  lowerRightCol={1}", lowerLeftCol, lowerRightCol);
            }
        }

        /// <summary>
        /// Scans rows in the upper half, with an edge margin removed, for a side gap wider than
        /// half the blob. If none is found, it falls back to the deepest gap when it exceeds a
        /// third of the width while the other side stays under a sixth.
        /// </summary>
        private void GetUpperIndentations(
            ImageAnalysis.Blob blob,
            out bool bULIndent,
            out bool bURIndent,
            out int rowLeft,
            out int rowRight)
        {
            bULIndent = false;
            bURIndent = false;
            rowLeft = -1;
            rowRight = -1;
            int wLeftMax = 0;
            int wRightMax = 0;

            // Skip the edge rows to avoid intersection artifacts.
            int remove = Math.Max(1, blob.height / 8);
            // Example: height 40 gives remove 5 and rows 5 through 15.
            for (int row = remove; row < blob.height / 2 - (remove - 1); row++)
            {
                int wLeft = 0;
                int wRight = 0;
                // Once a side has found its indent it stops counting, and its width stays 0 for
                // later rows.
                bool bStillMoving1 = !bULIndent;
                bool bStillMoving2 = !bURIndent;
                for (int col = 0; col < blob.width; col++)
                {
                    int col2 = blob.width - 1 - col;
                    if (bStillMoving1)
                    {
                        if (blob.ContainsRelative(row, col))
                            bStillMoving1 = false;
                        else
                            wLeft++;
                    }
                    if (bStillMoving2)
                    {
                        if (blob.ContainsRelative(row, col2))
                            bStillMoving2 = false;
                        else
                            wRight++;
                    }
                    if (!bStillMoving1 && !bStillMoving2)
                        break;
                }
                // The first row with a gap wider than half the width fixes that side's indent row.
                if (!bULIndent && wLeft > blob.width / 2)
                {
                    bULIndent = true;
                    rowLeft = row;
                }
                if (!bURIndent && wRight > blob.width / 2)
                {
                    bURIndent = true;
                    rowRight = row;
                }
                // Until an indent is found, each side remembers its deepest gap row for the
                // fallback.
                if (!bULIndent && wLeft > wLeftMax)
                {
                    rowLeft = row;
                    wLeftMax = wLeft;
                }
                if (!bURIndent && wRight > wRightMax)
                {
                    rowRight = row;
                    wRightMax = wRight;
                }
            }
            // The fallback requires the opposite side to be nearly flush, which filters out blobs
            // that are narrow at the top on both sides.
            if (!bULIndent)
            {
                if (wLeftMax > blob.width / 3 && wRightMax < blob.width/6)
                    bULIndent = true;
                else
                    rowLeft = -1;
            }
            if (!bURIndent)
            {
                if (wRightMax > blob.width / 3 && wLeftMax < blob.width/6)
                    bURIndent = true;
                else
                    rowRight = -1;
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("Upper indent data:");
                CyviRo.Program.DebugWriteLine("    bULIndent={0}  bURIndent={1}", bULIndent, bURIndent);
                CyviRo.Program.DebugWriteLine("    1: upperLeftRow={0}  upperRightRow={1}", rowLeft, rowRight);
            }
        }

        /// <summary>
        /// Scans from the bottom, after the edge margin, up to just below the middle. The first row
        /// with a side gap wider than half the width marks that side's indent. There is no fallback
        /// rule here.
        /// </summary>
        private void GetLowerIndentations(
            ImageAnalysis.Blob blob,
            out bool bLLIndent,
            out bool bLRIndent,
            out int rowLeft,
            out int rowRight)
        {
            bLLIndent = false;
            bLRIndent = false;
            rowLeft = -1;
            rowRight = -1;

            int remove = Math.Max(1, blob.height / 8);
            // Example: height 40 gives remove 5 and rows 34 down to 21.
            for (int row = blob.height - 1 - remove; row > blob.height / 2; row--)
            {
                int wLeft = 0;
                int wRight = 0;
                bool bStillMoving1 = !bLLIndent;
                bool bStillMoving2 = !bLRIndent;
                for (int col = 0; col < blob.width; col++)
                {
                    int col2 = blob.width - 1 - col;
                    if (bStillMoving1)
                    {
                        if (blob.ContainsRelative(row, col))
                            bStillMoving1 = false;
                        else
                            wLeft++;
                    }
                    if (bStillMoving2)
                    {
                        if (blob.ContainsRelative(row, col2))
                            bStillMoving2 = false;
                        else
                            wRight++;
                    }
                    if (!bStillMoving1 && !bStillMoving2)
                        break;
                }
                if (!bLLIndent && wLeft > blob.width / 2)
                {
                    bLLIndent = true;
                    rowLeft = row;
                }
                if (!bLRIndent && wRight > blob.width / 2)
                {
                    bLRIndent = true;
                    rowRight = row;
                }
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("Lower indent data:");
                CyviRo.Program.DebugWriteLine("    bLLIndent={0}  bLRIndent={1}", bLLIndent, bLRIndent);
                CyviRo.Program.DebugWriteLine("    1: lowerLeftRow={0}  lowerRightRow={1}", rowLeft, rowRight);
            }
        }

        /// <summary>
        /// Traces each upper indent's edge up and down from its starting row and keeps the deepest
        /// point. For the left side that is the largest column, for the right the smallest.
        /// </summary>
        private void ExtendUpperIndentations(
            ImageAnalysis.Blob blob,
            bool bULIndent,
            bool bURIndent,
            ref int upperLeftRow,
            ref int upperRightRow,
            ref int upperLeftCol,
            ref int upperRightCol)
        {
            int remove = Math.Max(1, blob.height / 8);

            int thisCol, row;
            int upCol = -1;
            int upRow = -1;
            int downCol = -1;
            int downRow = -1;
            if (bULIndent)
            {
                // Follow the indent up and down, keeping the deepest column
                upperLeftCol = GetFirstColFromLeft(blob, upperLeftRow);

                // upCol tracks the deepest column seen going up, and upRow its row.
                upCol = upperLeftCol;
                upRow = upperLeftRow;
                thisCol = upperLeftCol;
                for (row = upperLeftRow - 1; row >= remove; row--)
                {
                    thisCol = MoveOneRowOnLeft(blob, thisCol, row + 1, row);
                    // The trace stops when the edge is lost or falls back 3 or more columns from
                    // the deepest point so far.
                    if (thisCol < 0 || thisCol <= upCol - 3)
                        break;
                    if (thisCol > upCol)
                    {
                        upCol = thisCol;
                        upRow = row;
                    }
                }
                downCol = upperLeftCol;
                downRow = upperLeftRow;
                thisCol = upperLeftCol;
                for (row = upperLeftRow + 1; row < blob.height - remove; row++)
                {
                    thisCol = MoveOneRowOnLeft(blob, thisCol, row - 1, row);
                    if (thisCol < 0 || thisCol <= downCol - 3)
                        break;
                    if (thisCol > downCol)
                    {
                        downCol = thisCol;
                        downRow = row;
                    }
                }

                // The deeper direction wins, and a tie goes to the downward trace.
                if (upCol > downCol)
                {
                    upperLeftCol = upCol;
                    upperLeftRow = upRow;
                }
                else
                {
                    upperLeftCol = downCol;
                    upperLeftRow = downRow;
                }
            }

            // The right side mirrors the left: depth is measured toward smaller columns.
            if (bURIndent)
            {
                // Same, but to the right, mirroring MoveOneRowOnLeft
                upperRightCol = GetFirstColFromRight(blob, upperRightRow);

                upCol = upperRightCol;
                upRow = upperRightRow;
                thisCol = upperRightCol;
                for (row = upperRightRow - 1; row >= remove; row--)
                {
                    thisCol = MoveOneRowOnRight(blob, thisCol, row + 1, row);
                    if (thisCol < 0 || thisCol >= upCol + 3)
                        break;
                    if (thisCol < upCol)
                    {
                        upCol = thisCol;
                        upRow = row;
                    }
                }
                downCol = upperRightCol;
                downRow = upperRightRow;
                thisCol = upperRightCol;
                for (row = upperRightRow + 1; row < blob.height - remove; row++)
                {
                    thisCol = MoveOneRowOnRight(blob, thisCol, row - 1, row);
                    if (thisCol < 0 || thisCol >= downCol + 3)
                        break;
                    if (thisCol < downCol)
                    {
                        downCol = thisCol;
                        downRow = row;
                    }
                }

                // Smaller column means deeper on the right, and a tie again goes down.
                if (upCol < downCol)
                {
                    upperRightCol = upCol;
                    upperRightRow = upRow;
                }
                else
                {
                    upperRightCol = downCol;
                    upperRightRow = downRow;
                }
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("    2: upperLeftRow={0}  upperRightRow={1}", upperLeftRow, upperRightRow);
                CyviRo.Program.DebugWriteLine("    2: upperLeftCol={0}  upperRightCol={1}", upperLeftCol, upperRightCol);
            }
        }

        /// <summary>
        /// Same refinement as ExtendUpperIndentations, applied to the lower indents.
        /// </summary>
        private void ExtendLowerIndentations(
            ImageAnalysis.Blob blob,
            bool bLLIndent,
            bool bLRIndent,
            ref int lowerLeftRow,
            ref int lowerRightRow,
            ref int lowerLeftCol,
            ref int lowerRightCol)
        {
            int remove = Math.Max(1, blob.height / 8);

            int thisCol, row;
            int upCol = -1;
            int upRow = -1;
            int downCol = -1;
            int downRow = -1;
            if (bLLIndent)
            {
                // Follow the indent up and down, keeping the deepest column
                lowerLeftCol = GetFirstColFromLeft(blob, lowerLeftRow);

                upCol = lowerLeftCol;
                upRow = lowerLeftRow;
                thisCol = lowerLeftCol;
                for (row = lowerLeftRow - 1; row >= remove; row--)
                {
                    thisCol = MoveOneRowOnLeft(blob, thisCol, row + 1, row);
                    if (thisCol < 0 || thisCol <= upCol - 3)
                        break;
                    if (thisCol > upCol)
                    {
                        upCol = thisCol;
                        upRow = row;
                    }
                }
                downCol = lowerLeftCol;
                downRow = lowerLeftRow;
                thisCol = lowerLeftCol;
                for (row = lowerLeftRow + 1; row < blob.height - remove; row++)
                {
                    thisCol = MoveOneRowOnLeft(blob, thisCol, row - 1, row);
                    if (thisCol < 0 || thisCol <= downCol - 3)
                        break;
                    if (thisCol > downCol)
                    {
                        downCol = thisCol;
                        downRow = row;
                    }
                }

                if (upCol > downCol)
                {
                    lowerLeftCol = upCol;
                    lowerLeftRow = upRow;
                }
                else
                {
                    lowerLeftCol = downCol;
                    lowerLeftRow = downRow;
                }
            }

            if (bLRIndent)
            {
                // Same, but to the right, mirroring MoveOneRowOnLeft
                lowerRightCol = GetFirstColFromRight(blob, lowerRightRow);

                upCol = lowerRightCol;
                upRow = lowerRightRow;
                thisCol = lowerRightCol;
                for (row = lowerRightRow - 1; row >= remove; row--)
                {
                    thisCol = MoveOneRowOnRight(blob, thisCol, row + 1, row);
                    if (thisCol < 0 || thisCol >= upCol + 3)
                        break;
                    if (thisCol < upCol)
                    {
                        upCol = thisCol;
                        upRow = row;
                    }
                }
                downCol = lowerRightCol;
                downRow = lowerRightRow;
                thisCol = lowerRightCol;
                for (row = lowerRightRow + 1; row < blob.height - remove; row++)
                {
                    thisCol = MoveOneRowOnRight(blob, thisCol, row - 1, row);
                    if (thisCol < 0 || thisCol >= downCol + 3)
                        break;
                    if (thisCol < downCol)
                    {
                        downCol = thisCol;
                        downRow = row;
                    }
                }
                if (upCol < downCol)
                {
                    lowerRightCol = upCol;
                    lowerRightRow = upRow;
                }
                else
                {
                    lowerRightCol = downCol;
                    lowerRightRow = downRow;
                }
            }

            if (CyviRo.MainForm.m_DebugRecognition)
            {
                CyviRo.Program.DebugWriteLine("    2: lowerLeftRow={0}  lowerRightRow={1}", lowerLeftRow, lowerRightRow);
                CyviRo.Program.DebugWriteLine("    2: lowerLeftCol={0}  lowerRightCol={1}", lowerLeftCol, lowerRightCol);
            }
        }

        /// <summary>
        /// Returns the first filled column from the left, or width - 1 when the row is empty.
        /// </summary>
        private int GetFirstColFromLeft(ImageAnalysis.Blob blob, int row)
        {
            int col = 0;
            for (; col < blob.width - 1 && !blob.ContainsRelative(row, col); col++)
                ;
            return col;
        }

        /// <summary>
        /// Returns the first filled column from the right, or 0 when the row is empty.
        /// </summary>
        private int GetFirstColFromRight(ImageAnalysis.Blob blob, int row)
        {
            int col = blob.width - 1;
            for (; col > 0 && !blob.ContainsRelative(row, col); col--)
                ;
            return col;
        }

        /// <summary>
        /// Returns the left end of the run in nextRow that continues the edge at leftCol in
        /// currentRow. Returns -1 when no run connects, or when the run slides left under a gap and
        /// then under filled pixels again in currentRow.
        /// </summary>
        private int MoveOneRowOnLeft(
            ImageAnalysis.Blob blob,
            int leftCol,
            int currentRow,
            int nextRow)
        {
            // Find the first filled pixel in the next row that touches
            // a filled pixel in the current row, then move it to the
            // left end of its run.
            for (int nextCol = Math.Max(leftCol - 1, 0); nextCol < blob.width; nextCol++)
            {
                // Runs are scanned from one column left of leftCol toward the right.
                if (blob.ContainsRelative(nextRow, nextCol))
                {
                    // The touching pixel in currentRow must lie at or right of leftCol, within one
                    // column of nextCol.
                    int cMin = Math.Max(nextCol - 1, leftCol);
                    int cMax = Math.Min(nextCol + 1, blob.width - 1);
                    for (int ctemp = cMin; ctemp <= cMax; ctemp++)
                    {
                        if (!blob.ContainsRelative(currentRow, ctemp))
                            continue;

                        // Sliding left of leftCol is allowed under filled or empty current-row
                        // pixels. Once an empty stretch has passed, meeting a filled one means the
                        // run wraps under another part of the shape.
                        bool bWaitUntilEmpty = false;
                        while (nextCol > 0 && blob.ContainsRelative(nextRow, nextCol - 1))
                        {
                            nextCol--;
                            if (nextCol < leftCol)
                            {
                                if (!blob.ContainsRelative(currentRow, nextCol))
                                    bWaitUntilEmpty = true;
                                if (bWaitUntilEmpty && blob.ContainsRelative(currentRow, nextCol))
                                    return -1;
                            }
                        }
                        return nextCol;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Mirror of MoveOneRowOnLeft: returns the right end of the connected run, or -1.
        /// </summary>
        private int MoveOneRowOnRight(
            ImageAnalysis.Blob blob,
            int rightCol,
            int currentRow,
            int nextRow)
        {
            // Mirror of MoveOneRowOnLeft
            for (int nextCol = Math.Min(rightCol + 1, blob.width - 1); nextCol >= 0; nextCol--)
            {
                if (blob.ContainsRelative(nextRow, nextCol))
                {
                    int cMin = Math.Max(nextCol - 1, 0);
                    int cMax = Math.Min(nextCol + 1, rightCol);
                    for (int ctemp = cMax; ctemp >= cMin; ctemp--)
                    {
                        if (!blob.ContainsRelative(currentRow, ctemp))
                            continue;

                        bool bWaitUntilEmpty = false;
                        while (nextCol < blob.width - 1 && blob.ContainsRelative(nextRow, nextCol + 1))
                        {
                            nextCol++;
                            if (nextCol > rightCol)
                            {
                                if (!blob.ContainsRelative(currentRow, nextCol))
                                    bWaitUntilEmpty = true;
                                if (bWaitUntilEmpty && blob.ContainsRelative(currentRow, nextCol))
                                    return -1;
                            }
                        }
                        return nextCol;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// True when some row in the middle third has a left gap of at least half the width.
        /// Example: height 40 gives edgeRows 14 and rows 14 to 26.
        /// </summary>
        private bool GetCenterLeftIndentation(ImageAnalysis.Blob blob)
        {
            // We look in the middle of the blob in order to see if there is
            // an indent long enough.  The indent must go at least half way across.
            int edgeRows = (blob.height + 2) / 3;
            for (int lastRow = blob.height - edgeRows, row = edgeRows; row <= lastRow; row++)
            {
                int wLeft = 0;
                bool bStillMoving = true;
                for (int col = 0; col < blob.width; col++)
                {
                    if (bStillMoving)
                    {
                        if (blob.ContainsRelative(row, col))
                            bStillMoving = false;
                        else
                            wLeft++;
                    }
                    if (!bStillMoving)
                        break;
                }
                if (wLeft >= blob.width / 2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a binary image from a text file: 'X' is foreground, '.' is background, and other
        /// characters stay background. The lines go into a square of side 25 times the line count,
        /// offset by two rows and two columns.
        /// </summary>
        private Array12<bool> ReadDebugImageFile()
        {
	        string[] lines =
		        System.IO.File.ReadAllLines("C:\\users\\Draranix\\Documents\\HSDebugImage.txt");
	        int rows = lines.Count();
	        int cols = lines[0].Length;
	        Array12<bool> tempImage = new Array12<bool>(rows, cols);
	        for (int row = 0; row < rows; row++)
	        {
		        for (int col = 0; col < cols; col++)
			        {
				        if (lines[row][col] == 'X')
					         tempImage[row, col] = true;
				        else if (lines[row][col] == '.')
					         tempImage[row, col] = false;
			        }
	        }
	        // Create the padded image
            int n = 25 * rows;
            // Before the copy, column 0, row 0, column rows - 1 and row rows - 1 are set true
            // along the whole square.
            Array12<bool> bImage = new Array12<bool>(n, n);
            for (int row = 0; row < n; row++)
            {
                bImage[row, 0] = true;
                bImage[0, row] = true;
                bImage[row, rows - 1] = true;
                bImage[rows - 1, row] = true;
            }
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    bImage[row + 2, col + 2] = tempImage[row, col];
                }
            }

	        return bImage;
        }

        /// <summary>
        /// A pixel position stored as short values. Ordering is row-major, which is the order pixel
        /// lists are sorted into for binary search.
        /// </summary>
        public class Coordinates : IComparable
        {
            public short y;
            public short x;

            private Coordinates() { }

            public Coordinates(short y, short x)
            {
                this.y = y;
                this.x = x;
            }

            /// <summary>
            /// Compares y first, then x. Any other object type throws.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj is ImageAnalysis.Coordinates)
                {
                    ImageAnalysis.Coordinates c = (ImageAnalysis.Coordinates)obj;
                    if (this.y < c.y)
                        return (-1);
                    if (this.y > c.y)
                        return (1);
                    if (this.x < c.x)
                        return (-1);
                    if (this.x > c.x)
                        return (1);
                    return (0);
                }
                throw new ArgumentException("object is not ImageAnalysis.Coordinates");
            }
        }

        /// <summary>
        /// One connected region of a single color. nID matches its index in the blob list and its
        /// value in the label map. Bounds, sizes and sums are kept in image coordinates.
        /// </summary>
        public class Blob
        {
            public short nID = -1;
            public bool bForeground = false;
            public bool bCandidate = false;
            /// <summary>
            /// The index of the enclosing blob, or -1 when none is recorded.
            /// </summary>
            public short parentID = -1;
            public short nChildren = 0;
            /// <summary>
            /// The first nChildren entries are the enclosed blobs' IDs. Unused slots are set to -1
            /// in the constructor and whenever MergeBlobs enlarges the array.
            /// </summary>
            public short[] children = new short[5];
            /// <summary>
            /// Tight bitmap of the bounding box, indexed relative to miny and minx. Null until
            /// MakeImageArray runs.
            /// </summary>
            public Array12<bool> bImage;
            public ArrayList pixels;
            /// <summary>
            /// The large starting values let the first pixel's Min and Max replace them.
            /// </summary>
            public int minx = 1000000;
            public int maxx = -1;
            public int miny = 1000000;
            public int maxy = -1;
            public int height;
            public int width;
            /// <summary>
            /// Coordinate sums during segmentation, then centroids once SegmentImage divides by the
            /// pixel count.
            /// </summary>
            public double xc;
            public double yc;
            /// <summary>
            /// -1 until a recognition test assigns a digit.
            /// </summary>
            public int digit = -1;

            public Blob()
            {
                pixels = new ArrayList();

                for (int i = 0; i < children.Length; i++)
                {
                    children[i] = -1;
                }
            }

            /// <summary>
            /// Binary search on the pixel list, so pixels must already be sorted row-major.
            /// </summary>
            public bool Contains(int y, int x)
            {
                Coordinates c = new Coordinates((short)y, (short)x);
                return Contains(c);
            }

            public bool Contains(Coordinates point)
            {
                return pixels.BinarySearch(point) >= 0;
            }

            /// <summary>
            /// y and x are relative to the bounding box. The bitmap is used once it exists;
            /// otherwise the pixel list is searched.
            /// </summary>
            public bool ContainsRelative(int y, int x)
            {
                if (bImage != null)
                    return bImage[y, x];
                return Contains(y + miny, x + minx);
            }

            /// <summary>
            /// Fraction of the bounding box that is filled. Example: 400 pixels in a 20 by 40 box
            /// gives 0.5.
            /// </summary>
            public double Density
            {
                get { return ((double)pixels.Count / (height * width)); }
            }

            // Makes an image bitmap with tight boundaries
            // Only makes it once
            public void MakeImageArray()
            {
                // Built only once, so pixels added after this are not reflected in bImage.
                if (bImage == null)
                {
                    bImage = new Array12<bool>(height, width);
                    for (int i = 0; i < pixels.Count; i++)
                    {
                        Coordinates point = (Coordinates)pixels[i];
                        bImage[point.y - miny, point.x - minx] = true;
                    }
                }
            }
        }
    } // class ImageAnalysis
}
