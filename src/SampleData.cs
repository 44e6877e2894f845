/*
 * Supplies a fixed, built-in catalogue of eight named measurement sets, each pairing a frequency
 * range with a list of TPDataPoint entries. Each point gets its Measured value from
 * Complex.FromPolarDegZ, called once per point while the static Samples list is first built.
 * Nothing here reads or changes the data after that; callers pick an entry from Samples and use
 * its Name, FMin, FMax and Steps together. The catalogue holds no other state, and needs no setup
 * call before it is read.
 */
using System.Collections.Generic;
using lanleRa.Model;

namespace lanleRa
{
    /// <summary>
    /// Plain holder of one named set. It has no constructor logic, so all four fields start as null
    /// or zero until an object initializer fills them. Every entry in Samples sets all four fields,
    /// so none of them is left at its default there.
    /// </summary>
    public class SampleData
    {
        /// <summary>
        /// Points are listed in strictly rising F in every built-in set, with no duplicate
        /// frequencies. The sets space their points on even logarithmic steps: five per decade for
        /// "Simple CCR" (0.5 × 10^0.2 ≈ 0.79, then ≈ 1.26), three per decade for "Membrane" (0.5 ×
        /// 10^(1/3) ≈ 1.08), and ten per decade for the gramicidin sets (1.0, 1.26, 1.58 … 10). A
        /// new set that keeps this order will match the ones already here.
        /// </summary>
        public List<TPDataPoint> Steps;
        /// <summary>
        /// In every built-in set, FMin equals the F of the first point in Steps and FMax equals the
        /// F of the last point. For example, "Simple CCR" runs from 0.5 to 2E3, and its list ends
        /// at F=2000. Nothing in this class enforces this, so keep the bounds and the list in step
        /// when editing a set.
        /// </summary>
        public double FMin, FMax;
        /// <summary>
        /// Display label for the set. Each of the eight built-in names is distinct, so a set can be
        /// told apart by its name. Each "(limited f)" name marks the trimmed copy of the set whose
        /// name it extends.
        /// </summary>
        public string Name;

        /// <summary>
        /// One static list, built when SampleData is first used and then shared by every reader.
        /// Its entries and their Steps lists are ordinary mutable objects, so a change made through
        /// one reader is seen by all later readers. There are eight entries. Three full sets run
        /// from F=0.1 to 5000 with 48 points each. Each of these is followed by a "(limited f)" set
        /// that repeats the same F and Measured arguments from F=0.5 onward, giving 41 points.
        /// These drop the seven points below 0.5 and raise FMin from 0.1 to 0.5.
        /// </summary>
        public static List<SampleData> Samples = new List<SampleData>()
        {
            new SampleData()
            {
                // In every call across the eight sets, the first argument to FromPolarDegZ stays
                // between about 25 and 92. The second argument runs from about 1.9e3 up to about
                // 9.3e6 and falls as F rises within each list. For example, here it drops from
                // 1.771644e6 at F=0.5 to 9176 at F=2000. Large values are written in E-notation
                // and smaller ones as plain integers, but both are the same double type. When
                // adding points, keep to this argument order and keep F rising.
                Name="Simple CCR",FMin=0.5,FMax=2E3,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.5,Measured=Complex.FromPolarDegZ(56.86,1.771644e6)},
                    new TPDataPoint(){F=0.79,Measured=Complex.FromPolarDegZ(45.09,1.466917e6)},
                    new TPDataPoint(){F=1.26,Measured=Complex.FromPolarDegZ(33.12,1.218975e6)},
                    new TPDataPoint(){F=1.99,Measured=Complex.FromPolarDegZ(27.53,1.091978e6)},
                    new TPDataPoint(){F=3.15,Measured=Complex.FromPolarDegZ(25.03,1.053098e6)},
                    new TPDataPoint(){F=5,Measured=Complex.FromPolarDegZ(25.95,1.006694e6)},
                    new TPDataPoint(){F=7.92,Measured=Complex.FromPolarDegZ(31.19,949038)},
                    new TPDataPoint(){F=12.56,Measured=Complex.FromPolarDegZ(40.61,827486)},
                    new TPDataPoint(){F=19.91,Measured=Complex.FromPolarDegZ(52.12,661901)},
                    new TPDataPoint(){F=31.55,Measured=Complex.FromPolarDegZ(63.17,491340)},
                    new TPDataPoint(){F=50,Measured=Complex.FromPolarDegZ(73.19,322164)},
                    new TPDataPoint(){F=79.24,Measured=Complex.FromPolarDegZ(77.52,216085)},
                    new TPDataPoint(){F=125.63,Measured=Complex.FromPolarDegZ(81.85,139441)},
                    new TPDataPoint(){F=199.2,Measured=Complex.FromPolarDegZ(84.72,89192)},
                    new TPDataPoint(){F=315.46,Measured=Complex.FromPolarDegZ(86.59,56570)},
                    new TPDataPoint(){F=500,Measured=Complex.FromPolarDegZ(87.93,35935)},
                    new TPDataPoint(){F=793.65,Measured=Complex.FromPolarDegZ(89.05,22730)},
                    new TPDataPoint(){F=1250,Measured=Complex.FromPolarDegZ(90.19,14506)},
                    new TPDataPoint(){F=2000,Measured=Complex.FromPolarDegZ(91.54,9176)}
                }
            },
            new SampleData()
            {
                Name="Membrane",FMin=0.5,FMax=5000,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.5,Measured=Complex.FromPolarDegZ(64.52,1.884277e6)},
                    new TPDataPoint(){F=1.08,Measured=Complex.FromPolarDegZ(50.37,1.109138e6)},
                    new TPDataPoint(){F=2.32,Measured=Complex.FromPolarDegZ(36.57,781227)},
                    new TPDataPoint(){F=5,Measured=Complex.FromPolarDegZ(29.31,654572)},
                    new TPDataPoint(){F=10.77,Measured=Complex.FromPolarDegZ(32.07,571109)},
                    new TPDataPoint(){F=23.21,Measured=Complex.FromPolarDegZ(44.69,448243)},
                    new TPDataPoint(){F=50,Measured=Complex.FromPolarDegZ(60.38,286613)},
                    new TPDataPoint(){F=107.76,Measured=Complex.FromPolarDegZ(72.32,152756)},
                    new TPDataPoint(){F=232.02,Measured=Complex.FromPolarDegZ(79.56,75569)},
                    new TPDataPoint(){F=500,Measured=Complex.FromPolarDegZ(83.23,36160)},
                    new TPDataPoint(){F=1075.27,Measured=Complex.FromPolarDegZ(84.56,17474)},
                    new TPDataPoint(){F=2325.58,Measured=Complex.FromPolarDegZ(85.31,8227)},
                    new TPDataPoint(){F=5000,Measured=Complex.FromPolarDegZ(84.85,3670)},
                }
            },
            new SampleData()
            {
                Name="High conduction gramicidin",FMin=0.1,FMax=5000,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.1 ,Measured=Complex.FromPolarDegZ(82.22,9.110028e6)},
                    new TPDataPoint(){F=0.13,Measured=Complex.FromPolarDegZ(81.96,6.194389e6)},
                    new TPDataPoint(){F=0.16,Measured=Complex.FromPolarDegZ(75.78,5.382145e6)},
                    new TPDataPoint(){F=0.2 ,Measured=Complex.FromPolarDegZ(82.30,3.892399e6)},
                    new TPDataPoint(){F=0.25,Measured=Complex.FromPolarDegZ(80.79,3.021461e6)},
                    new TPDataPoint(){F=0.32,Measured=Complex.FromPolarDegZ(79.97,2.295316e6)},
                    new TPDataPoint(){F=0.4 ,Measured=Complex.FromPolarDegZ(80.78,1.927969e6)},
                    new TPDataPoint(){F=0.5 ,Measured=Complex.FromPolarDegZ(79.11,1.637886e6)},
                    new TPDataPoint(){F=0.63,Measured=Complex.FromPolarDegZ(78.32,1.310778e6)},
                    new TPDataPoint(){F=0.79,Measured=Complex.FromPolarDegZ(77.76,1.042310e6)},
                    new TPDataPoint(){F=1.0 ,Measured=Complex.FromPolarDegZ(76.55,857665)},
                    new TPDataPoint(){F=1.26,Measured=Complex.FromPolarDegZ(75.59,696337)},
                    new TPDataPoint(){F=1.58,Measured=Complex.FromPolarDegZ(73.36,576745)},
                    new TPDataPoint(){F=2.0 ,Measured=Complex.FromPolarDegZ(71.81,474608)},
                    new TPDataPoint(){F=2.51,Measured=Complex.FromPolarDegZ(70.21,390658)},
                    new TPDataPoint(){F=3.16,Measured=Complex.FromPolarDegZ(68.42,321658)},
                    new TPDataPoint(){F=3.98,Measured=Complex.FromPolarDegZ(66.07,270072)},
                    new TPDataPoint(){F=5.01,Measured=Complex.FromPolarDegZ(63.68,230041)},
                    new TPDataPoint(){F=6.31,Measured=Complex.FromPolarDegZ(61.41,196476)},
                    new TPDataPoint(){F=7.94,Measured=Complex.FromPolarDegZ(58.98,169188)},
                    new TPDataPoint(){F=10 ,Measured=Complex.FromPolarDegZ(56.88,146466)},
                    new TPDataPoint(){F=12.59,Measured=Complex.FromPolarDegZ(54.82,127457)},
                    new TPDataPoint(){F=15.85,Measured=Complex.FromPolarDegZ(52.96,111737)},
                    new TPDataPoint(){F=19.95,Measured=Complex.FromPolarDegZ(51.19,98453)},
                    new TPDataPoint(){F=25.12,Measured=Complex.FromPolarDegZ(49.65,87438)},
                    new TPDataPoint(){F=31.62,Measured=Complex.FromPolarDegZ(48.26,77974)},
                    new TPDataPoint(){F=39.81,Measured=Complex.FromPolarDegZ(46.94,70170)},
                    new TPDataPoint(){F=50.13,Measured=Complex.FromPolarDegZ(46.29,63023)},
                    new TPDataPoint(){F=63.09,Measured=Complex.FromPolarDegZ(46.32,57278)},
                    new TPDataPoint(){F=79.43,Measured=Complex.FromPolarDegZ(47.01,52051)},
                    new TPDataPoint(){F=100 ,Measured=Complex.FromPolarDegZ(48.09,47242)},
                    new TPDataPoint(){F=125.94,Measured=Complex.FromPolarDegZ(49.96,42546)},
                    new TPDataPoint(){F=158.48 ,Measured=Complex.FromPolarDegZ(52.57,37930)},
                    new TPDataPoint(){F=199.6 ,Measured=Complex.FromPolarDegZ(55.56,33416)},
                    new TPDataPoint(){F=251.26,Measured=Complex.FromPolarDegZ(58.9 ,28994)},
                    new TPDataPoint(){F=316.46,Measured=Complex.FromPolarDegZ(62.26,24756)},
                    new TPDataPoint(){F=398.41,Measured=Complex.FromPolarDegZ(65.49,20789)},
                    new TPDataPoint(){F=500 ,Measured=Complex.FromPolarDegZ(68.4 ,17638)},
                    new TPDataPoint(){F=632.91,Measured=Complex.FromPolarDegZ(71.16,14472)},
                    new TPDataPoint(){F=793.65,Measured=Complex.FromPolarDegZ(73.14,11893)},
                    new TPDataPoint(){F=1000,Measured=Complex.FromPolarDegZ(74.65,9684)},
                    new TPDataPoint(){F=1265.82,Measured=Complex.FromPolarDegZ(76.13,7771)},
                    new TPDataPoint(){F=1587.3 ,Measured=Complex.FromPolarDegZ(77.25,6286)},
                    new TPDataPoint(){F=2000 ,Measured=Complex.FromPolarDegZ(77.87,5048)},
                    new TPDataPoint(){F=2500 ,Measured=Complex.FromPolarDegZ(78.14,4046)},
                    new TPDataPoint(){F=3125 ,Measured=Complex.FromPolarDegZ(77.87,3224)},
                    new TPDataPoint(){F=4000 ,Measured=Complex.FromPolarDegZ(77.14,2461)},
                    new TPDataPoint(){F=5000 ,Measured=Complex.FromPolarDegZ(75.38,1879)},
                }
            },
            new SampleData()
            {
                Name="High conduction gramicidin (limited f)",FMin=0.5,FMax=5000,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.5 ,Measured=Complex.FromPolarDegZ(79.11,1.637886e6)},
                    new TPDataPoint(){F=0.63,Measured=Complex.FromPolarDegZ(78.32,1.310778e6)},
                    new TPDataPoint(){F=0.79,Measured=Complex.FromPolarDegZ(77.76,1.042310e6)},
                    new TPDataPoint(){F=1.0 ,Measured=Complex.FromPolarDegZ(76.55,857665)},
                    new TPDataPoint(){F=1.26,Measured=Complex.FromPolarDegZ(75.59,696337)},
                    new TPDataPoint(){F=1.58,Measured=Complex.FromPolarDegZ(73.36,576745)},
                    new TPDataPoint(){F=2.0 ,Measured=Complex.FromPolarDegZ(71.81,474608)},
                    new TPDataPoint(){F=2.51,Measured=Complex.FromPolarDegZ(70.21,390658)},
                    new TPDataPoint(){F=3.16,Measured=Complex.FromPolarDegZ(68.42,321658)},
                    new TPDataPoint(){F=3.98,Measured=Complex.FromPolarDegZ(66.07,270072)},
                    new TPDataPoint(){F=5.01,Measured=Complex.FromPolarDegZ(63.68,230041)},
                    new TPDataPoint(){F=6.31,Measured=Complex.FromPolarDegZ(61.41,196476)},
                    new TPDataPoint(){F=7.94,Measured=Complex.FromPolarDegZ(58.98,169188)},
                    new TPDataPoint(){F=10 ,Measured=Complex.FromPolarDegZ(56.88,146466)},
                    new TPDataPoint(){F=12.59,Measured=Complex.FromPolarDegZ(54.82,127457)},
                    new TPDataPoint(){F=15.85,Measured=Complex.FromPolarDegZ(52.96,111737)},
                    new TPDataPoint(){F=19.95,Measured=Complex.FromPolarDegZ(51.19,98453)},
                    new TPDataPoint(){F=25.12,Measured=Complex.FromPolarDegZ(49.65,87438)},
                    new TPDataPoint(){F=31.62,Measured=Complex.FromPolarDegZ(48.26,77974)},
                    new TPDataPoint(){F=39.81,Measured=Complex.FromPolarDegZ(46.94,70170)},
                    new TPDataPoint(){F=50.13,Measured=Complex.FromPolarDegZ(46.29,63023)},
                    new TPDataPoint(){F=63.09,Measured=Complex.FromPolarDegZ(46.32,57278)},
                    new TPDataPoint(){F=79.43,Measured=Complex.FromPolarDegZ(47.01,52051)},
                    new TPDataPoint(){F=100 ,Measured=Complex.FromPolarDegZ(48.09,47242)},
                    new TPDataPoint(){F=125.94,Measured=Complex.FromPolarDegZ(49.96,42546)},
                    new TPDataPoint(){F=158.48 ,Measured=Complex.FromPolarDegZ(52.57,37930)},
                    new TPDataPoint(){F=199.6 ,Measured=Complex.FromPolarDegZ(55.56,33416)},
                    new TPDataPoint(){F=251.26,Measured=Complex.FromPolarDegZ(58.9 ,28994)},
                    new TPDataPoint(){F=316.46,Measured=Complex.FromPolarDegZ(62.26,24756)},
                    new TPDataPoint(){F=398.41,Measured=Complex.FromPolarDegZ(65.49,20789)},
                    new TPDataPoint(){F=500 ,Measured=Complex.FromPolarDegZ(68.4 ,17638)},
                    new TPDataPoint(){F=632.91,Measured=Complex.FromPolarDegZ(71.16,14472)},
                    new TPDataPoint(){F=793.65,Measured=Complex.FromPolarDegZ(73.14,11893)},
                    new TPDataPoint(){F=1000,Measured=Complex.FromPolarDegZ(74.65,9684)},
                    new TPDataPoint(){F=1265.82,Measured=Complex.FromPolarDegZ(76.13,7771)},
                    new TPDataPoint(){F=1587.3 ,Measured=Complex.FromPolarDegZ(77.25,6286)},
                    new TPDataPoint(){F=2000 ,Measured=Complex.FromPolarDegZ(77.87,5048)},
                    new TPDataPoint(){F=2500 ,Measured=Complex.FromPolarDegZ(78.14,4046)},
                    new TPDataPoint(){F=3125 ,Measured=Complex.FromPolarDegZ(77.87,3224)},
                    new TPDataPoint(){F=4000 ,Measured=Complex.FromPolarDegZ(77.14,2461)},
                    new TPDataPoint(){F=5000 ,Measured=Complex.FromPolarDegZ(75.38,1879)},
                }
            },
        new SampleData()
            {
                Name="Intermediate conduction gramicidin",FMin=0.1,FMax=5000,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.1 ,Measured=Complex.FromPolarDegZ(80.95,8.072964e6)},
                    new TPDataPoint(){F=0.13,Measured=Complex.FromPolarDegZ(80.04,6.750056e6)},
                    new TPDataPoint(){F=0.16,Measured=Complex.FromPolarDegZ(74.63,5.549449e6)},
                    new TPDataPoint(){F=0.2 ,Measured=Complex.FromPolarDegZ(76.39,4.425702e6)},
                    new TPDataPoint(){F=0.25,Measured=Complex.FromPolarDegZ(79.55,3.322051e6)},
                    new TPDataPoint(){F=0.32,Measured=Complex.FromPolarDegZ(77.9,2.485163e6)},
                    new TPDataPoint(){F=0.4 ,Measured=Complex.FromPolarDegZ(76.39,2.082803e6)},
                    new TPDataPoint(){F=0.5 ,Measured=Complex.FromPolarDegZ(71.79,1.865831e6)},
                    new TPDataPoint(){F=0.63,Measured=Complex.FromPolarDegZ(70.1,1.513744e6)},
                    new TPDataPoint(){F=0.79,Measured=Complex.FromPolarDegZ(68.3,1.238889e6)},
                    new TPDataPoint(){F=1.0 ,Measured=Complex.FromPolarDegZ(65.42,1.059894e6)},
                    new TPDataPoint(){F=1.26,Measured=Complex.FromPolarDegZ(63.62,887499)},
                    new TPDataPoint(){F=1.58,Measured=Complex.FromPolarDegZ(61.37,770533)},
                    new TPDataPoint(){F=2.0 ,Measured=Complex.FromPolarDegZ(58.89,663246)},
                    new TPDataPoint(){F=2.51,Measured=Complex.FromPolarDegZ(57.92,577041)},
                    new TPDataPoint(){F=3.16,Measured=Complex.FromPolarDegZ(56.99,496342)},
                    new TPDataPoint(){F=3.98,Measured=Complex.FromPolarDegZ(55.84,434714)},
                    new TPDataPoint(){F=5.01,Measured=Complex.FromPolarDegZ(55.1,381788)},
                    new TPDataPoint(){F=6.31,Measured=Complex.FromPolarDegZ(54.6,334331)},
                    new TPDataPoint(){F=7.94,Measured=Complex.FromPolarDegZ(53.9,294714)},
                    new TPDataPoint(){F=10 ,Measured=Complex.FromPolarDegZ(53.6,256727)},
                    new TPDataPoint(){F=12.59,Measured=Complex.FromPolarDegZ(53.31,224467)},
                    new TPDataPoint(){F=15.85,Measured=Complex.FromPolarDegZ(53.04,196560)},
                    new TPDataPoint(){F=19.95,Measured=Complex.FromPolarDegZ(52.67,172338)},
                    new TPDataPoint(){F=25.12,Measured=Complex.FromPolarDegZ(52.54,153441)},
                    new TPDataPoint(){F=31.62,Measured=Complex.FromPolarDegZ(52.44,134256)},
                    new TPDataPoint(){F=39.81,Measured=Complex.FromPolarDegZ(52.24,118128)},
                    new TPDataPoint(){F=50.13,Measured=Complex.FromPolarDegZ(53.01,105736)},
                    new TPDataPoint(){F=63.09,Measured=Complex.FromPolarDegZ(54.01,93182)},
                    new TPDataPoint(){F=79.43,Measured=Complex.FromPolarDegZ(55.6,82297)},
                    new TPDataPoint(){F=100 ,Measured=Complex.FromPolarDegZ(57.87,72435)},
                    new TPDataPoint(){F=125.94,Measured=Complex.FromPolarDegZ(60.43,62990)},
                    new TPDataPoint(){F=158.48 ,Measured=Complex.FromPolarDegZ(63.56,54052)},
                    new TPDataPoint(){F=199.6 ,Measured=Complex.FromPolarDegZ(66.44,45893)},
                    new TPDataPoint(){F=251.26,Measured=Complex.FromPolarDegZ(69.57,38381)},
                    new TPDataPoint(){F=316.46,Measured=Complex.FromPolarDegZ(72.42,31660)},
                    new TPDataPoint(){F=398.41,Measured=Complex.FromPolarDegZ(74.92,25878)},
                    new TPDataPoint(){F=500 ,Measured=Complex.FromPolarDegZ(77.06,20987)},
                    new TPDataPoint(){F=632.91,Measured=Complex.FromPolarDegZ(78.48,17169)},
                    new TPDataPoint(){F=793.65,Measured=Complex.FromPolarDegZ(80.11,13868)},
                    new TPDataPoint(){F=1000,Measured=Complex.FromPolarDegZ(81.37,11118)},
                    new TPDataPoint(){F=1265.82,Measured=Complex.FromPolarDegZ(82.3,8842)},
                    new TPDataPoint(){F=1587.3 ,Measured=Complex.FromPolarDegZ(83.17,7070)},
                    new TPDataPoint(){F=2000 ,Measured=Complex.FromPolarDegZ(83.71,5601)},
                    new TPDataPoint(){F=2500 ,Measured=Complex.FromPolarDegZ(83.71,4439)},
                    new TPDataPoint(){F=3125 ,Measured=Complex.FromPolarDegZ(83.35,3492)},
                    new TPDataPoint(){F=4000 ,Measured=Complex.FromPolarDegZ(82.6,2631)},
                    new TPDataPoint(){F=5000 ,Measured=Complex.FromPolarDegZ(80.95,1988)},
                }
            },
            new SampleData()
            {
                Name="Intermediate conduction gramicidin (limited f)",FMin=0.5,FMax=5000,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.5 ,Measured=Complex.FromPolarDegZ(71.79,1.865831e6)},
                    new TPDataPoint(){F=0.63,Measured=Complex.FromPolarDegZ(70.1,1.513744e6)},
                    new TPDataPoint(){F=0.79,Measured=Complex.FromPolarDegZ(68.3,1.238889e6)},
                    new TPDataPoint(){F=1.0 ,Measured=Complex.FromPolarDegZ(65.42,1.059894e6)},
                    new TPDataPoint(){F=1.26,Measured=Complex.FromPolarDegZ(63.62,887499)},
                    new TPDataPoint(){F=1.58,Measured=Complex.FromPolarDegZ(61.37,770533)},
                    new TPDataPoint(){F=2.0 ,Measured=Complex.FromPolarDegZ(58.89,663246)},
                    new TPDataPoint(){F=2.51,Measured=Complex.FromPolarDegZ(57.92,577041)},
                    new TPDataPoint(){F=3.16,Measured=Complex.FromPolarDegZ(56.99,496342)},
                    new TPDataPoint(){F=3.98,Measured=Complex.FromPolarDegZ(55.84,434714)},
                    new TPDataPoint(){F=5.01,Measured=Complex.FromPolarDegZ(55.1,381788)},
                    new TPDataPoint(){F=6.31,Measured=Complex.FromPolarDegZ(54.6,334331)},
                    new TPDataPoint(){F=7.94,Measured=Complex.FromPolarDegZ(53.9,294714)},
                    new TPDataPoint(){F=10 ,Measured=Complex.FromPolarDegZ(53.6,256727)},
                    new TPDataPoint(){F=12.59,Measured=Complex.FromPolarDegZ(53.31,224467)},
                    new TPDataPoint(){F=15.85,Measured=Complex.FromPolarDegZ(53.04,196560)},
                    new TPDataPoint(){F=19.95,Measured=Complex.FromPolarDegZ(52.67,172338)},
                    new TPDataPoint(){F=25.12,Measured=Complex.FromPolarDegZ(52.54,153441)},
                    new TPDataPoint(){F=31.62,Measured=Complex.FromPolarDegZ(52.44,134256)},
                    new TPDataPoint(){F=39.81,Measured=Complex.FromPolarDegZ(52.24,118128)},
                    new TPDataPoint(){F=50.13,Measured=Complex.FromPolarDegZ(53.01,105736)},
                    new TPDataPoint(){F=63.09,Measured=Complex.FromPolarDegZ(54.01,93182)},
                    new TPDataPoint(){F=79.43,Measured=Complex.FromPolarDegZ(55.6,82297)},
                    new TPDataPoint(){F=100 ,Measured=Complex.FromPolarDegZ(57.87,72435)},
                    new TPDataPoint(){F=125.94,Measured=Complex.FromPolarDegZ(60.43,62990)},
                    new TPDataPoint(){F=158.48 ,Measured=Complex.FromPolarDegZ(63.56,54052)},
                    new TPDataPoint(){F=199.6 ,Measured=Complex.FromPolarDegZ(66.44,45893)},
                    new TPDataPoint(){F=251.26,Measured=Complex.FromPolarDegZ(69.57,38381)},
                    new TPDataPoint(){F=316.46,Measured=Complex.FromPolarDegZ(72.42,31660)},
                    new TPDataPoint(){F=398.41,Measured=Complex.FromPolarDegZ(74.92,25878)},
                    new TPDataPoint(){F=500 ,Measured=Complex.FromPolarDegZ(77.06,20987)},
                    new TPDataPoint(){F=632.91,Measured=Complex.FromPolarDegZ(78.48,17169)},
                    new TPDataPoint(){F=793.65,Measured=Complex.FromPolarDegZ(80.11,13868)},
                    new TPDataPoint(){F=1000,Measured=Complex.FromPolarDegZ(81.37,11118)},
                    new TPDataPoint(){F=1265.82,Measured=Complex.FromPolarDegZ(82.3,8842)},
                    new TPDataPoint(){F=1587.3 ,Measured=Complex.FromPolarDegZ(83.17,7070)},
                    new TPDataPoint(){F=2000 ,Measured=Complex.FromPolarDegZ(83.71,5601)},
                    new TPDataPoint(){F=2500 ,Measured=Complex.FromPolarDegZ(83.71,4439)},
                    new TPDataPoint(){F=3125 ,Measured=Complex.FromPolarDegZ(83.35,3492)},
                    new TPDataPoint(){F=4000 ,Measured=Complex.FromPolarDegZ(82.6,2631)},
                    new TPDataPoint(){F=5000 ,Measured=Complex.FromPolarDegZ(80.95,1988)},
                }
            },
                new SampleData()
            {
                Name="Low conduction gramicidin",FMin=0.1,FMax=5000,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.1 ,Measured=Complex.FromPolarDegZ(66.98,9.305014e6)},
                    new TPDataPoint(){F=0.13,Measured=Complex.FromPolarDegZ(60.80,7.501837e6)},
                    new TPDataPoint(){F=0.16,Measured=Complex.FromPolarDegZ(58.07,6.604418e6)},
                    new TPDataPoint(){F=0.2 ,Measured=Complex.FromPolarDegZ(56.15,5.347164e6)},
                    new TPDataPoint(){F=0.25,Measured=Complex.FromPolarDegZ(50.07,4.511573e6)},
                    new TPDataPoint(){F=0.32,Measured=Complex.FromPolarDegZ(52.54,3.464218e6)},
                    new TPDataPoint(){F=0.4 ,Measured=Complex.FromPolarDegZ(51.96,3.185298e6)},
                    new TPDataPoint(){F=0.5 ,Measured=Complex.FromPolarDegZ(44.00,3.110471e6)},
                    new TPDataPoint(){F=0.63,Measured=Complex.FromPolarDegZ(42.17,2.744523e6)},
                    new TPDataPoint(){F=0.79,Measured=Complex.FromPolarDegZ(40.72,2.511475e6)},
                    new TPDataPoint(){F=1.0 ,Measured=Complex.FromPolarDegZ(37.34,2.424109e6)},
                    new TPDataPoint(){F=1.26,Measured=Complex.FromPolarDegZ(38.49,2.178083e6)},
                    new TPDataPoint(){F=1.58,Measured=Complex.FromPolarDegZ(37.53,2.087423e6)},
                    new TPDataPoint(){F=2.0 ,Measured=Complex.FromPolarDegZ(38.75,1.914676e6)},
                    new TPDataPoint(){F=2.51,Measured=Complex.FromPolarDegZ(40.59,1.785042e6)},
                    new TPDataPoint(){F=3.16,Measured=Complex.FromPolarDegZ(43.38,1.628038e6)},
                    new TPDataPoint(){F=3.98,Measured=Complex.FromPolarDegZ(46.87,1.481319e6)},
                    new TPDataPoint(){F=5.01,Measured=Complex.FromPolarDegZ(50.62,1.327480e6)},
                    new TPDataPoint(){F=6.31,Measured=Complex.FromPolarDegZ(54.77,1.170645e6)},
                    new TPDataPoint(){F=7.94,Measured=Complex.FromPolarDegZ(58.8,1.015563e6)},
                    new TPDataPoint(){F=10 ,Measured=Complex.FromPolarDegZ(62.99,864654)},
                    new TPDataPoint(){F=12.59,Measured=Complex.FromPolarDegZ(66.77,725589)},
                    new TPDataPoint(){F=15.85,Measured=Complex.FromPolarDegZ(70.27,602100)},
                    new TPDataPoint(){F=19.95,Measured=Complex.FromPolarDegZ(73.2,494554)},
                    new TPDataPoint(){F=25.12,Measured=Complex.FromPolarDegZ(75.56,403376)},
                    new TPDataPoint(){F=31.62,Measured=Complex.FromPolarDegZ(78.08,328376)},
                    new TPDataPoint(){F=39.81,Measured=Complex.FromPolarDegZ(80.12,263880)},
                    new TPDataPoint(){F=50.13,Measured=Complex.FromPolarDegZ(81.19,211331)},
                    new TPDataPoint(){F=63.09,Measured=Complex.FromPolarDegZ(82.73,170565)},
                    new TPDataPoint(){F=79.43,Measured=Complex.FromPolarDegZ(83.76,135945)},
                    new TPDataPoint(){F=100 ,Measured=Complex.FromPolarDegZ(84.57,109183)},
                    new TPDataPoint(){F=125.94,Measured=Complex.FromPolarDegZ(85.57,87180)},
                    new TPDataPoint(){F=158.48 ,Measured=Complex.FromPolarDegZ(86.00,69555)},
                    new TPDataPoint(){F=199.6 ,Measured=Complex.FromPolarDegZ(86.54,55499)},
                    new TPDataPoint(){F=251.26,Measured=Complex.FromPolarDegZ(86.93,44140)},
                    new TPDataPoint(){F=316.46,Measured=Complex.FromPolarDegZ(87.26,35094)},
                    new TPDataPoint(){F=398.41,Measured=Complex.FromPolarDegZ(87.47,27938)},
                    new TPDataPoint(){F=500 ,Measured=Complex.FromPolarDegZ(87.68,22195)},
                    new TPDataPoint(){F=632.91,Measured=Complex.FromPolarDegZ(87.6,17850)},
                    new TPDataPoint(){F=793.65,Measured=Complex.FromPolarDegZ(87.24,14282)},
                    new TPDataPoint(){F=1000,Measured=Complex.FromPolarDegZ(87.28,11388)},
                    new TPDataPoint(){F=1265.82,Measured=Complex.FromPolarDegZ(87.13,8976)},
                    new TPDataPoint(){F=1587.3 ,Measured=Complex.FromPolarDegZ(87.18,7138)},
                    new TPDataPoint(){F=2000 ,Measured=Complex.FromPolarDegZ(87.12,5646)},
                    new TPDataPoint(){F=2500 ,Measured=Complex.FromPolarDegZ(86.71,4469)},
                    new TPDataPoint(){F=3125 ,Measured=Complex.FromPolarDegZ(86.02,3511)},
                    new TPDataPoint(){F=4000 ,Measured=Complex.FromPolarDegZ(85.16,2643)},
                    new TPDataPoint(){F=5000 ,Measured=Complex.FromPolarDegZ(83.59,1993)},
                }
            },
            new SampleData()
            {
                Name="Low conduction gramicidin (limited f)",FMin=0.5,FMax=5000,Steps=new List<TPDataPoint>() {
                    new TPDataPoint(){F=0.5,Measured=Complex.FromPolarDegZ(44.00,3.110471e6)},
                    new TPDataPoint(){F=0.63,Measured=Complex.FromPolarDegZ(42.17,2.744523e6)},
                    new TPDataPoint(){F=0.79,Measured=Complex.FromPolarDegZ(40.72,2.511475e6)},
                    new TPDataPoint(){F=1.0 ,Measured=Complex.FromPolarDegZ(37.34,2.424109e6)},
                    new TPDataPoint(){F=1.26,Measured=Complex.FromPolarDegZ(38.49,2.178083e6)},
                    new TPDataPoint(){F=1.58,Measured=Complex.FromPolarDegZ(37.53,2.087423e6)},
                    new TPDataPoint(){F=2.0 ,Measured=Complex.FromPolarDegZ(38.75,1.914676e6)},
                    new TPDataPoint(){F=2.51,Measured=Complex.FromPolarDegZ(40.59,1.785042e6)},
                    new TPDataPoint(){F=3.16,Measured=Complex.FromPolarDegZ(43.38,1.628038e6)},
                    new TPDataPoint(){F=3.98,Measured=Complex.FromPolarDegZ(46.87,1.481319e6)},
                    new TPDataPoint(){F=5.01,Measured=Complex.FromPolarDegZ(50.62,1.327480e6)},
                    new TPDataPoint(){F=6.31,Measured=Complex.FromPolarDegZ(54.77,1.170645e6)},
                    new TPDataPoint(){F=7.94,Measured=Complex.FromPolarDegZ(58.8,1.015563e6)},
                    new TPDataPoint(){F=10 ,Measured=Complex.FromPolarDegZ(62.99,864654)},
                    new TPDataPoint(){F=12.59,Measured=Complex.FromPolarDegZ(66.77,725589)},
                    new TPDataPoint(){F=15.85,Measured=Complex.FromPolarDegZ(70.27,602100)},
                    new TPDataPoint(){F=19.95,Measured=Complex.FromPolarDegZ(73.2,494554)},
                    new TPDataPoint(){F=25.12,Measured=Complex.FromPolarDegZ(75.56,403376)},
                    new TPDataPoint(){F=31.62,Measured=Complex.FromPolarDegZ(78.08,328376)},
                    new TPDataPoint(){F=39.81,Measured=Complex.FromPolarDegZ(80.12,263880)},
                    new TPDataPoint(){F=50.13,Measured=Complex.FromPolarDegZ(81.19,211331)},
                    new TPDataPoint(){F=63.09,Measured=Complex.FromPolarDegZ(82.73,170565)},
                    new TPDataPoint(){F=79.43,Measured=Complex.FromPolarDegZ(83.76,135945)},
                    new TPDataPoint(){F=100 ,Measured=Complex.FromPolarDegZ(84.57,109183)},
                    new TPDataPoint(){F=125.94,Measured=Complex.FromPolarDegZ(85.57,87180)},
                    new TPDataPoint(){F=158.48 ,Measured=Complex.FromPolarDegZ(86.00,69555)},
                    new TPDataPoint(){F=199.6 ,Measured=Complex.FromPolarDegZ(86.54,55499)},
                    new TPDataPoint(){F=251.26,Measured=Complex.FromPolarDegZ(86.93,44140)},
                    new TPDataPoint(){F=316.46,Measured=Complex.FromPolarDegZ(87.26,35094)},
                    new TPDataPoint(){F=398.41,Measured=Complex.FromPolarDegZ(87.47,27938)},
                    new TPDataPoint(){F=500 ,Measured=Complex.FromPolarDegZ(87.68,22195)},
                    new TPDataPoint(){F=632.91,Measured=Complex.FromPolarDegZ(87.6,17850)},
                    new TPDataPoint(){F=793.65,Measured=Complex.FromPolarDegZ(87.24,14282)},
                    new TPDataPoint(){F=1000,Measured=Complex.FromPolarDegZ(87.28,11388)},
                    new TPDataPoint(){F=1265.82,Measured=Complex.FromPolarDegZ(87.13,8976)},
                    new TPDataPoint(){F=1587.3 ,Measured=Complex.FromPolarDegZ(87.18,7138)},
                    new TPDataPoint(){F=2000 ,Measured=Complex.FromPolarDegZ(87.12,5646)},
                    new TPDataPoint(){F=2500 ,Measured=Complex.FromPolarDegZ(86.71,4469)},
                    new TPDataPoint(){F=3125 ,Measured=Complex.FromPolarDegZ(86.02,3511)},
                    new TPDataPoint(){F=4000 ,Measured=Complex.FromPolarDegZ(85.16,2643)},
                    new TPDataPoint(){F=5000 ,Measured=Complex.FromPolarDegZ(83.59,1993)},
                }
            },
        };
    }
}
