using lanleRa.Properties;

namespace lanleRa.Model
{
    /// <summary>
    /// Der Datentyp der verwendeten Daten
    /// </summary>
    public class Matrix
    {
        /// <summary>
        /// Die Daten für die Matrix
        /// </summary>
        public double[,] Data;
        /// <summary>
        /// Anzahl der Spalten
        /// </summary>
        public int Cols;
        /// <summary>
        /// Anzahl der Zeilen
        /// </summary>
        public int Rows;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="cols">Anzahl der Spalten</param>
        /// <param name="rows">Anzahl der Zeilen</param>
        public Matrix(int cols, int rows)
        {
            Cols = cols;
            Rows = rows;

            // Cells are stored column first, so Data[col, row] addresses column col and row row,
            // and the constructor's argument order matches.
            Data = new double[cols, rows];

            Init();
        }

        /// <summary>
        /// setzt alle Zellen auf 0
        /// </summary>
        private void Init()
        {
            for (int col = 0; col < Cols; col++)
            {
                for (int row = 0; row < Rows; row++)
                {
                    Data[col, row] = 0;
                }
            }
        }

        /// <summary>
        /// Löst das Gleichungssystem nach Gauß-Jordan; alle Umformungen werden auch auf error angewendet
        /// </summary>
        /// <param name="error">Matrix, auf die dieselben Zeilenumformungen angewendet werden</param>
        /// <returns>false, wenn kein Pivotelement gefunden wird</returns>
        public bool Solve(Matrix error)
        {
            // The loops below reach column index Rows, so this matrix must have at least Rows + 1
            // columns (an augmented system), and error must be at least Rows by Rows.
            int size = Rows;

            for (int i = 0; i < size; i++)
            {
                // Wenn alle Werte in der Row = 0 sind, kann nicht gelöst werden
                bool allZero = true;
                int j = i;
                for (; j < size; j++)
                {
                    // The first nonzero entry in column i, at or below row i, becomes the pivot,
                    // not the largest one; a zero column at the diagonal means the system is
                    // singular.
                    if(Data[i, j] != 0)
                    {
                        allZero = false;
                        break;
                    }
                }
                if (allZero == true)
                {
                    return false;
                }

                // Sortiere um
                if (i != j)
                {
                    // die Row tauschen
                    for (int k = 0; k <= size; k++)
                    {
                        // The swap runs over all Rows + 1 columns so that the right-hand side
                        // column moves with its row.
                        double tmp = Data[k, i];

                        Data[k, i] = Data[k, j];
                        Data[k, j] = tmp;
                    }

                    // den Fehler durchtauschen
                    for (int k = 0; k < size; k++)
                    {
                        // The same swap is applied to error so that its rows stay aligned with
                        // this matrix.
                        double tmp = error.Data[k, i];


                        error[k, i] = error[k, j];
                        error[k, j] = tmp;
                    }
                }

                // Nun mache die Row zu Row mit 1 links in der Diagonalen

                // Der Faktor, mit der die Zelle multipliziert wird, um 1 zu ergeben
                double factor = 1 / Data[i, i];

                // Erste Matrix
                for (int jj = 0; jj <= size; jj++)
                {
                    Data[jj, i] = factor * Data[jj, i];
                }

                // Correction Matrix
                for (int jj = 0; jj < size; jj++)
                {
                    error[jj, i] = factor * error[jj, i];
                }

                for (j = 0; j < size; j++)
                {
                    if (j != i)
                    {
                        // Row i now has a 1 on the diagonal, so adding -Data[i, j] times row i to
                        // row j clears column i in row j.
                        factor = -Data[i, j];
                        for (int jj = 0; jj <= size; jj++)
                        {
                            Data[jj, j] += factor * Data[jj, i];
                        }

                        for (int jj = 0; jj < size; jj++)
                        {
                            error[jj, j] += factor * error.Data[jj, i];
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Macht die Diagonale aller Zellen zu 1
        /// </summary>
        public void SetDiagonalToOne()
        {
            // The smaller dimension is used so that a non-square matrix stays within bounds.
            int size = Rows < Cols ? Rows : Cols;

            for (int i = 0; i < size; i++)
            {
                Data[i, i] = 1;
            }
        }


        /// <summary>
        /// Zugriff auf die einzelne Zelle der Matrix - lesen und schreiben
        /// </summary>
        /// <param name="x">x-Position</param>
        /// <param name="y">y-Position</param>
        /// <returns></returns>
        public double this[int x, int y]
        {
            get
            {
                return Data[x, y];
            }
            set
            {
                Data[x, y] = value;
            }
        }
    }
}
