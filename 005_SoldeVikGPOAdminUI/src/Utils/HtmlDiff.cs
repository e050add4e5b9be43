/*
 * Marks the words of the new HTML that have no counterpart in the old one. Both texts are cut into
 * tokens: whole script or style blocks, comments, tags, runs of non-space characters and runs of
 * whitespace. Each distinct token is turned into an integer through a dictionary shared by both
 * sides, so equal tokens get equal ids. Diff marks the matched tokens of the new side in
 * matched[]. Build then walks the new tokens and wraps runs of unmatched non-tag tokens in a
 * coloured span. Build sets a, b and matched for Diff, so Diff depends on Build's setup.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SoldeVik.Utils.FilesComparer
{
    /// <summary>
    /// Word diff of two HTML texts. Build() returns the new text with every word that is not in the
    /// old text on a background of the given colour; tags, scripts and styles are kept as they are.
    /// Matching is Myers' O(ND) diff (linear-space bisection) over words and tags.
    /// </summary>
    public class HtmlDiff
    {
        /// <summary>
        /// The alternatives are tried in order, so a script or style block is one token and its
        /// contents are never split or highlighted.
        /// </summary>
        private static readonly Regex tokenizer = new Regex(@"<(script|style)\b.*?</\1\s*>|<!--.*?-->|<[^>]*>|[^<\s]+|\s+", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private readonly string oldText, newText, colour;
        private int[] a, b;
        private bool[] matched;

        public HtmlDiff(string oldText, string newText) : this(oldText, newText, "yellow") { }

        public HtmlDiff(string oldText, string newText, string colour)
        {
            this.oldText = oldText ?? "";
            this.newText = newText ?? "";
            this.colour = colour;
        }

        public string Build()
        {
            List<string> oldWords = Tokens(oldText), newWords = Tokens(newText);
            Dictionary<string, int> ids = new Dictionary<string, int>();
            a = Ids(oldWords, ids);
            b = Ids(newWords, ids);
            matched = new bool[b.Length];
            Diff(0, a.Length, 0, b.Length);

            // The capacity is only a starting size; the builder grows as spans are added.
            StringBuilder sb = new StringBuilder(newText.Length * 2);
            bool open = false;
            string space = "";
            for (int j = 0; j < newWords.Count; j++)
            {
                string w = newWords[j];
                // Whitespace is held back so that the span decision of the next real token places
                // it. Between two marked words it goes inside the open span; before an unmarked
                // token it goes after the closing tag.
                if (char.IsWhiteSpace(w[0]))
                {
                    space += w;
                    continue;
                }
                // Tags, including script, style and comment tokens, start with '<' and are never
                // marked, so a tag inside a changed run closes the span. For example, old "a b"
                // and new "a c d" give "a <span style="background-color:yellow">c d</span>".
                bool marked = !matched[j] && w[0] != '<';
                if (open && !marked)
                {
                    sb.Append("</span>");
                    open = false;
                }
                sb.Append(space);
                space = "";
                if (marked && !open)
                {
                    sb.Append("<span style=\"background-color:").Append(colour).Append("\">");
                    open = true;
                }
                sb.Append(w);
            }
            if (open) sb.Append("</span>");
            sb.Append(space);
            return sb.ToString();
        }

        private static List<string> Tokens(string text)
        {
            List<string> list = new List<string>();
            foreach (Match m in tokenizer.Matches(text)) list.Add(m.Value);
            return list;
        }

        private static int[] Ids(List<string> words, Dictionary<string, int> ids)
        {
            int[] r = new int[words.Count];
            for (int i = 0; i < r.Length; i++)
            {
                // Every whitespace run maps to the single id of " ", so changes in spacing or line
                // breaks never count as differences.
                string w = char.IsWhiteSpace(words[i][0]) ? " " : words[i];
                // A new token gets the current dictionary size as its id, so ids run 0, 1, 2, … in
                // order of first sight.
                if (!ids.TryGetValue(w, out r[i])) ids[w] = r[i] = ids.Count;
            }
            return r;
        }

        /// <summary>Marks in matched[] the tokens of b[bLo..bHi) common with a[aLo..aHi).</summary>
        private void Diff(int aLo, int aHi, int bLo, int bHi)
        {
            // A common prefix and suffix are matched directly; this shrinks the range and handles
            // the unchanged text cheaply.
            while (aLo < aHi && bLo < bHi && a[aLo] == b[bLo]) { matched[bLo++] = true; aLo++; }
            while (aLo < aHi && bLo < bHi && a[aHi - 1] == b[bHi - 1]) { matched[--bHi] = true; aHi--; }
            // When one side is empty, what is left of b stays unmatched and is shown as inserted.
            // Leftover tokens of a are deletions and leave no mark.
            if (aLo == aHi || bLo == bHi) return;
            // n and m are the range lengths, delta is the diagonal where the forward and reverse
            // searches meet, and maxD is the half-bound ceil((n+m)/2). Diagonal k is stored at
            // index off+k, and len leaves room for k from -maxD-1 to maxD+1.
            int n = aHi - aLo, m = bHi - bLo, maxD = (n + m + 1) / 2, off = maxD, len = 2 * maxD + 2, delta = n - m;
            int[] v1 = new int[len], v2 = new int[len];
            for (int i = 0; i < len; i++) v1[i] = v2[i] = -1;
            // The seed at k=1 lets diagonal 0 at d=0 start at x=0, taking v[o+1] as its starting
            // x.
            v1[off + 1] = v2[off + 1] = 0;
            // With odd delta the paths can first overlap after a forward step, and with even delta
            // after a reverse step, so only that pass checks for overlap.
            bool front = (delta & 1) != 0;
            int k1start = 0, k1end = 0, k2start = 0, k2end = 0;
            for (int d = 0; d < maxD; d++)
            {
                for (int k1 = -d + k1start; k1 <= d - k1end; k1 += 2)
                {
                    int o1 = off + k1;
                    // Taking v[k+1] steps down (a token inserted in b) and v[k-1]+1 steps right (a
                    // token dropped from a); the further-reaching neighbour wins. y follows as
                    // x-k.
                    int x1 = (k1 == -d || (k1 != d && v1[o1 - 1] < v1[o1 + 1])) ? v1[o1 + 1] : v1[o1 - 1] + 1;
                    int y1 = x1 - k1;
                    while (x1 < n && y1 < m && a[aLo + x1] == b[bLo + y1]) { x1++; y1++; }
                    v1[o1] = x1;
                    // A path that has run past the right or bottom edge is off the grid; moving
                    // k1end or k1start by 2 narrows the diagonals tried in later rounds.
                    if (x1 > n) k1end += 2;
                    else if (y1 > m) k1start += 2;
                    else if (front)
                    {
                        // Forward diagonal k corresponds to reverse diagonal delta-k. They overlap
                        // once x1 plus the reverse reach v2 is at least n, and (x1, y1) is then a
                        // point on a shortest path.
                        int o2 = off + delta - k1;
                        if (o2 >= 0 && o2 < len && v2[o2] != -1 && x1 >= n - v2[o2])
                        {
                            Split(aLo, aHi, bLo, bHi, x1, y1);
                            return;
                        }
                    }
                }
                for (int k2 = -d + k2start; k2 <= d - k2end; k2 += 2)
                {
                    int o2 = off + k2;
                    int x2 = (k2 == -d || (k2 != d && v2[o2 - 1] < v2[o2 + 1])) ? v2[o2 + 1] : v2[o2 - 1] + 1;
                    int y2 = x2 - k2;
                    // The reverse pass compares from the ends of both ranges inward, so x2 and y2
                    // count tokens back from aHi and bHi.
                    while (x2 < n && y2 < m && a[aHi - x2 - 1] == b[bHi - y2 - 1]) { x2++; y2++; }
                    v2[o2] = x2;
                    if (x2 > n) k2end += 2;
                    else if (y2 > m) k2start += 2;
                    else if (!front)
                    {
                        int o1 = off + delta - k2;
                        if (o1 >= 0 && o1 < len && v1[o1] != -1)
                        {
                            // y1 is recovered as x1-k1, because o1 is off+k1.
                            int x1 = v1[o1], y1 = off + x1 - o1;
                            if (x1 >= n - x2)
                            {
                                Split(aLo, aHi, bLo, bHi, x1, y1);
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void Split(int aLo, int aHi, int bLo, int bHi, int x, int y)
        {
            // Each half is diffed on its own. The recursion ends in ranges that are empty or fully
            // trimmed by the prefix and suffix loops.
            Diff(aLo, aLo + x, bLo, bLo + y);
            Diff(aLo + x, aHi, bLo + y, bHi);
        }
    }
}
