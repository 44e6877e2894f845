/*
 * Maps circuit names to display entries and to model instances. Choices holds each name with a
 * display label and two bitmaps, and ImageFor picks one bitmap for a name, falling back to the
 * first entry for unknown names. Create builds the matching Model subclass from the same name
 * strings, also defaulting to CCR. The two lookups are independent, so a circuit added to Choices
 * but not to the switch gets a CCR model from Create.
 */
using System;
using System.Drawing;
using System.Resources;
using lanleRa.Properties;

namespace lanleRa.Model.Circuit {
    /// <summary>
    /// Factory for Circuit delegates
    /// </summary>
    static class Circuits {

        public static Bitmap ImageFor(string name, bool resistance) {
            // Array.Find uses exact, case-sensitive string equality and returns the first match,
            // or null if none matches.
            Choice found = Array.Find(Choices, x => x.Name == name);
            if (found == null) {
                // Choices[0] is the CCR entry, so a name such as "ccr" or "XYZ" shows CCR's
                // images.
                found = Choices[0]; // just in case we have a spelling mistake
            }// if
            // A true flag selects the ImageR bitmap, false the ImageG one.
            if (resistance) {
                return found.ImageR;
            } else {
                return found.ImageG;
            }// if
        }// ImageFor

        public class Choice {
            public string Name;
            public string DisplayName;
            public Bitmap ImageR;
            public Bitmap ImageG;
            public Choice(string name, string dispName, Bitmap imageR, Bitmap imageG) {
                Name = name;
                DisplayName = dispName;
                ImageR = imageR;
                ImageG = imageG;
            }// new
        }//Choice

        /// <summary>
        /// Order matters: index 0 is the ImageFor fallback. QRQR-A and QRQR-B share the same
        /// bitmaps and differ only in name and label.
        /// </summary>
        public static Choice[] Choices = {
                new Choice("CCR","C - C || R",Resources.CCR_r,Resources.CCR_g),
                new Choice("QCR","Q - C || R",Resources.QCR_r,Resources.QCR_g),
                new Choice("CQR","C - Q || R",Resources.CQR_r,Resources.CQR_g),
                new Choice("QQR","Q - Q || R",Resources.QQR_r,Resources.QQR_g),
                new Choice("QCRCR","Q - C || R - C || R",Resources.QCRCR_r,Resources.QCRCR_g),
                new Choice("CQRCR","C - Q || R - C || R",Resources.CQRCR_r,Resources.CQRCR_g),
                new Choice("CCRQR","C - C || R - Q || R",Resources.CCRQR_r,Resources.CCRQR_g),
                new Choice("QQRCR","Q - Q || R - C || R",Resources.QQRCR_r,Resources.QQRCR_g),
                new Choice("QCRQR","Q - C || R - Q || R",Resources.QCRQR_r,Resources.QCRQR_g),
                new Choice("CQRQR","C - Q || R - Q || R",Resources.CQRQR_r,Resources.CQRQR_g),
                new Choice("QQRQR","Q - Q || R - Q || R",Resources.QQRQR_r,Resources.QQRQR_g),
                new Choice("QRQR-A","Q || R - Q || R (Start A)",Resources.QRQR_r,Resources.QRQR_g),
                new Choice("QRQR-B","Q || R - Q || R (Start B)",Resources.QRQR_r,Resources.QRQR_g)
        };// Choices

        /// <summary>
        /// Each call returns a new instance, so callers never share a model object through this
        /// method.
        /// </summary>
        public static Model Create(string name) {
            Model res;
            switch (name) {
                case "CCR":
                    res = new CCR();
                    break;
                case "QCR":
                    res = new QCR();
                    break;
                case "QCRCR":
                    res = new QCRCR();
                    break;
                case "QRQR-A":
                    res = new QRQR_A();
                    break;
                case "QRQR-B":
                    res = new QRQR_B();
                    break;
                case "CQR":
                    res = new CQR();
                    break;
                case "QQR":
                    res = new QQR();
                    break;
                case "QQRCR":
                    res = new QQRCR();
                    break;
                case "QCRQR":
                    res = new QCRQR();
                    break;
                case "CQRCR":
                    res = new CQRCR();
                    break;
                case "CCRQR":
                    res = new CCRQR();
                    break;
                case "CQRQR":
                    res = new CQRQR();
                    break;
                case "QQRQR":
                    res = new QQRQR();
                    break;
                // Any name matching no case, null included, falls back to CCR, matching ImageFor's
                // fallback.
                default:
                    res = new CCR();
                    break;
            }// switch
            return res;
        }// Create
    }// Circuits
}
