/*
 * Exposes one named parameter of a fitted circuit model as a measurement value, looked up by name
 * in each model and marked OK when the settings accept it.
 */
namespace lanleRa.Measurement {
	public class CircuitParameter : Measurement {
		private string ParamName;
		public CircuitParameter(lanleRa.Model.Parameter param) : base(param.Name, param.StoredUnits, param.TableFormat, param.ShowByDefault, param.ShowByDefault, param.ShowByDefault) {
			ParamName = param.Name;
			CopyDisplayable(param);
		}

		public override string ID {
			get { return "Par-" + ParamName; }
		}

		public override double ValueFor(TQSettings settings, Sweep.Well well, lanleRa.Model.Circuit.Model M, double fMin, double fMax, out bool OK) {
			lanleRa.Model.Parameter param = M.Parameters[ParamName];
			if(Doc.Settings.ParameterOK(param))
				OK = true;
			else
				OK = false;
			return param.Value;
		}
	}
}
