/*
 * Models one gas pipeline as an editable map object: a polyline of coordinates, a pipe material, a
 * service state, attached small customers, and the two end nodes that carry the computed remaining
 * pressures. Geometric helpers (length, bounding box, centre, nearest point, crossing, splitting)
 * work on the display-coordinate list, and the bounding box and centre are cached until
 * coordinates change. Hydraulic helpers derive flow resistance, maximum velocity and contained gas
 * volume from the material, stored length and gas properties. Changes to calculation inputs are
 * forwarded through CalculationPropertyChanged. A BeginEdit/EndEdit snapshot feeds undo entries,
 * which Restore swaps back into the live object.
 */
using DalvaNex.GeoObjects;
using DalvaNex.Properties;
using EGIS.ShapeFileLib;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace DalvaNex
{
	public class Pipeline : IreneObject, ICalculationPropertyChanged, IUndoClone<Pipeline>, DalvaNex.IreneObjects.IToolTip
	{
		/// <summary>
		/// Edits to the stored length surface as calculation changes named
		/// "Pipeline.&lt;property&gt;". The clone and copy methods write into the existing Length
		/// instead of replacing it, which keeps this subscription.
		/// </summary>
		public Pipeline()
		{
			length.PropertyChanged += PipeLineCalculationValuesChanged;
		}

		/// <summary>
		/// Returns the Idx number rather than the name or code.
		/// </summary>
		public override string ToString()
		{
			return Idx.ToString();
		}

		public override System.Drawing.Bitmap Icon
		{
			get
			{
				return Properties.Resources.Pipe;
			}
		}

		public System.Drawing.Color ThemeNodeColor1
		{
			get { return _themeNodeColor1; }
			set { _themeNodeColor1 = value; }
		}

		public System.Drawing.Color ThemeNodeColor2
		{
			get { return _themeNodeColor2; }
			set { _themeNodeColor2 = value; }
		}

		private System.Drawing.Color _themeColor = System.Drawing.Color.Black;
		private System.Drawing.Color _themeNodeColor1 = System.Drawing.Color.Black;
		private System.Drawing.Color _themeNodeColor2 = System.Drawing.Color.Black;
		private string _themeString1;
		private string _themeString2;
		private string _themeNodeString1;
		private string _themeNodeString2;

		public string ThemeString1
		{
			get { return _themeString1; }
			set { _themeString1 = value; }
		}

		public string ThemeString2
		{
			get { return _themeString2; }
			set { _themeString2 = value; }
		}

		public string ThemeNodeString1
		{
			get { return _themeNodeString1; }
			set { _themeNodeString1 = value; }
		}

		public string ThemeNodeString2
		{
			get { return _themeNodeString2; }
			set { _themeNodeString2 = value; }
		}

		public int Idx; // ID of start coordinate (stored in Start of pipeline attributes) Used in graphics processing like selected nodes. Cannot by changed in runtime interface

		private MaterialDiameter _material;

		/// <summary>
		/// Only assigning a different object raises the calculation change; reassigning the same
		/// instance does nothing.
		/// </summary>
		public MaterialDiameter material
		{
			get { return _material; }
			set { if (ReferenceEquals(_material, value)) return; _material = value; OnCalculationPropertyChanged("material"); } //setting material
		}

		public string materialName
		{
			get
			{
				return (material == null) ? string.Empty : material.name;
			} // getting material name
		}

		/// <summary>
		/// Gives inside diameter, while the hydraulic methods below use material.diameter; with no
		/// material an empty Length is returned.
		/// </summary>
		public Length diameter
		{
			get
			{
				if (material == null)
					return new Length();
				return material.insideDiameter;
			} //getting material diameter
		}

		private Length _length = new Length();

		/// <summary>
		/// This is a stored value, not recomputed from coordinates; the field starts non-null, so
		/// CalculateLength only runs here if it was nulled. Split and the clone methods set it
		/// explicitly.
		/// </summary>
		public Length length
		{
			get
			{
				if (_length == null)
                    _length = CalculateLength();
				return _length;
			}
		}   //pipeline length

		private int _year = DateTime.Now.Year;

		[TypeConverter(typeof(LocalizedEnumConverter))]
		public enum eState
		{
			InService = 0, //Open
			Projected = 1,
			Design = 2,
			OutOfService = 3//Closed
		};
		private eState _state = eState.InService;

		public eState state
		{
			get { return _state; }
			set
			{
				if (_state == value) return;
				_state = value;
				OnCalculationPropertyChanged("state");
			}
		}//pipeline state

		public string StateToStr
		{
			get { return StateString(_state); }
		}

		public static string StateString(eState status)
		{
			switch (status)
			{
				case eState.Design:
					return Messages.eState_Design;
				case eState.InService:
					return Messages.eState_InService;
				case eState.OutOfService:
					return Messages.eState_OutOfService;
				case eState.Projected:
					return Messages.eState_Projected;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Raises only the plain PropertyChanged, not the calculation event, unlike material and
		/// state.
		/// </summary>
		public int year
		{
			get { return _year; }
			set
			{
				if (_year == value) return;
				_year = value;
				OnPropertyChanged("year");
			}
		}//year when pipeline becomes active in network
		private List<GeoPointD> _ocoordinates = new List<GeoPointD>(2);

		/// <summary>
		/// Points kept in the display system, rebuilt by SetOriginalCoordinates after each added
		/// point and used by UpdateCoordinates to regenerate Coordinates.
		/// </summary>
		public List<GeoPointD> OCoordinates
		{
			get { return _ocoordinates; }
			set { _ocoordinates = value; }
		}

		private List<GeoPointD> _dcoordinates = new List<GeoPointD>(2);

		public List<GeoPointD> Coordinates //coordinates of start and end nodes
		{
			get { return _dcoordinates; }
		}

		/// <summary>
		/// Cuts the polyline into parts pieces of near-equal length, each returned as a point
		/// array; interpolated cut points end one piece and start the next. parts must be at least
		/// 1 and the polyline needs two or more points.
		/// </summary>
		public List<PointD[]> LineSegments(int parts)
		{
			List<PointD[]> ed = new List<PointD[]>(parts);
			if (parts == 1)
			{
				ed.Add(Coordinates.Select(p => p.P).ToArray());
				return ed;
			}

			// Example: 1000 mm in 4 parts gives a target of 249.975 mm per piece.
			double partLen = CalculateLength().mm / parts * 0.9999;
			double startm = 0;
			double endSegm = 0;
			double dist = 0;
			PointD previous;
			PointD current = Coordinates[0].P;
			int cnt = Coordinates.Count;
			List<PointD> slist;
			for (int i = 0; ;)
			{
				slist = new List<PointD>();
				startm = 0;
				endSegm = partLen;
				// Walks vertex by vertex, adding edge lengths, until the target is reached or the
				// last vertex is hit.
				do
				{
					slist.Add(current);
					previous = current;
					current = Coordinates[++i].P;
					dist = Conversion.Distance(Conversion.DisplayCoordinateSystem, previous, current);
					startm += dist;
				} while (startm < endSegm && i < cnt - 1);
				if (dist > 0)
				{
					// f is the share of the last edge needed to land exactly on the target.
					// Example: target 250, 200 covered before an edge of 100, so startm is 300 and
					// f = (250 - 300 + 100) / 100 = 0.5, the edge midpoint.
					double f = (endSegm - startm + dist) / dist;
					startm -= (1 - f) * dist;
					current = previous + new SizeD(f * (current.X - previous.X), f * (current.Y - previous.Y));
					slist.Add(current);
				}
				ed.Add(slist.ToArray());
				if (ed.Count == parts)
					break;
				// Steps back one vertex because current now holds the interpolated cut point, so
				// the next piece re-reads the same vertex after it.
				--i;
			}
			return ed;
		}

		private RectangleD _bounds;
		private bool _isBoundingBoxCalculated = false;

		/// <summary>
		/// Computed on first read and after AddCoordinate or Restore clear the flag.
		/// </summary>
		public override RectangleD Bounds // bounding box is var rurrently in use because of non-editable geoitem coordinates. Some or single change in a path only changes boundingbox  status but not coordinates.
		{
			get
			{
				if (!_isBoundingBoxCalculated) CalculateBoundingBox();
				return _bounds;
			}
		}

		PointD _centre;
		double _centreDirection;
		bool _centreValid = false;

		/// <summary>
		/// Midpoint along the length, cached together with its direction; AddCoordinate clears the
		/// cache and CalculateBoundingBox refreshes it.
		/// </summary>
		public PointD Centre
		{
			get
			{
				if (!_centreValid)
				{
					_centre = LineCentre(ref _centreDirection);
					_centreValid = true;
				}
				return _centre;
			}
		}

		public double CentreDirection
		{
			get
			{
				if (!_centreValid)
				{
					_centre = LineCentre(ref _centreDirection);
					_centreValid = true;
				}
				return _centreDirection;
			}
		}

		public override GeoPointD Position
		{
			get { return new GeoPointD(Centre, Conversion.DisplayCoordinateSystem); }
		}

		private List<SmallCustomer> _consumers = new List<SmallCustomer>();

		public List<SmallCustomer> consumers { get { return _consumers; } }

		/// <summary>
		/// The pipe subscribes to the customer so its later property changes are forwarded as
		/// "Pipeline.&lt;property&gt;" calculation changes.
		/// </summary>
		public void AddSmallCustomer(SmallCustomer item)
		{
			item.PropertyChanged += PipeLineCalculationValuesChanged;
			_consumers.Add(item);
			OnCalculationPropertyChanged("smallcustomer added");
		}

		public knp knp1
		{
			get { return _knp1; }
			set { _knp1 = value; }
		}
		private knp _knp1;

		public knp knp2
		{
			get { return _knp2; }
			set { _knp2 = value; }
		}
		private knp _knp2;
		
		public CML.MainDataType CMLdata
		{
			get { return _CMLdata; }
			set { _CMLdata = value; }
		}

		private CML.MainDataType _CMLdata;


		#region Design

		public int n; // design; combination (x) of diameters

		public int idx; // design; index of combination (x)
		
		public double z; // design; change of velocity caused by change in diameter

		public double dp2; // design; total pressure loss

		private MaterialDiameter _originalDiameter;

		private eState _originalState = eState.OutOfService;

		public eState OriginalState
		{
			get { return _originalState; }
            private set { _originalState = value; }
		}

		#endregion

		#region Result Calculation

		private Flow _flow=new Flow();

		public Flow flow
		{
			get 
			{
				if (_flow == null)
					_flow = new Flow();
				return _flow;
			}
		}

		/// <summary>
		/// A fresh object holding the magnitude, so the flow direction sign is dropped.
		/// </summary>
		public Flow flowAbs
		{
			get { return new Flow() {m3s = Math.Abs(flow.m3s)}; }
		}

        private Velocity _speed=new Velocity();

		public Velocity speed
		{
			get
			{
				if (_speed == null)
					_speed = new Velocity();
				return _speed;
			}
		}

		public Velocity speedAbs
		{
			get { return new Velocity() {ms = Math.Abs(speed.ms)}; }
		}

		public void SetThemeToSpeed(Theme th)
		{
			ThemeColor = th.GetColor(Math.Abs(_speed.ms));
		}

		/// <summary>
		/// With no start node the getter returns a -1e9 Pa placeholder; the setter creates the node
		/// if needed and copies only the Pa value.
		/// </summary>
		public Pressure remainingPressure1
		{
			get { return (knp1 != null) ? knp1.Restdruk : new Pressure() {Pa = -1e9}; }
			set
			{
				if (knp1 == null)
					knp1 = new knp();
				knp1.Restdruk.Pa = value.Pa;
			}
		}

		public Pressure remainingPressure2
		{
			get { return (knp2 != null) ? knp2.Restdruk : new Pressure() {Pa = -1e9}; }
			set
			{
				if (knp2 == null)
					knp2 = new knp();
				knp2.Restdruk.Pa = value.Pa;
			}
		}

		/// <summary>
		/// Absolute pressure difference between the two nodes per unit length, e.g. 100 and 80 in
		/// the pressure unit over 200 length units gives 0.1. Returns 0 when a node is missing or
		/// the stored length is zero.
		/// </summary>
		public double PressureLossInUnit(Pressure.ePressureUnit punit, Length.eLengthUnit lunit)
		{
			if (knp1 != null && knp2 != null && length.m != 0)
				return Math.Abs(knp1.Restdruk.GetValueInUnit(punit) - knp2.Restdruk.GetValueInUnit(punit)) / length.GetValueInUnit(lunit);
			return 0;
		}

		public string PressureLossInUnitStr(int dec, Pressure.ePressureUnit punit, Length.eLengthUnit lunit)
		{
			return Math.Round(PressureLossInUnit(punit, lunit), dec).ToString();
		}

		#endregion Result Calculation

		#region ToolTip
		/// <summary>
		/// Label and name, then code, then material name, on separate lines.
		/// </summary>
		public string ToolTip()
		{
			return string.Format("{0}: {1}\r\n{2}\r\n{3}", Messages.Form131, _name, _code, materialName);
		}
		#endregion

		#region Notification

		[Browsable(false)]
		public event PropertyChangedEventHandler CalculationPropertyChanged;

		/// <summary>
		/// Number of handlers currently attached to CalculationPropertyChanged.
		/// </summary>
		public int SubscribedClients
		{
			get
			{
				PropertyChangedEventHandler handler = CalculationPropertyChanged;
				return (handler != null)?handler.GetInvocationList().Length:0;
			}
		}

		private void OnCalculationPropertyChanged(string info)
		{
			OnCalculationPropertyChanged(new PropertyChangedEventArgs(info));
		}

		/// <summary>
		/// Nothing is raised while dontRunHandler is set; otherwise the calculation event fires
		/// first, then the ordinary PropertyChanged with the same name.
		/// </summary>
		protected virtual void OnCalculationPropertyChanged(PropertyChangedEventArgs e)
		{
			if (dontRunHandler)
				return;
			PropertyChangedEventHandler handler = CalculationPropertyChanged;
			if (handler != null)
				handler(this, e);

			OnPropertyChanged(e.PropertyName);
		}
		private void PipeLineCalculationValuesChanged(object sender, PropertyChangedEventArgs e)
		{
			OnCalculationPropertyChanged(new PropertyChangedEventArgs("Pipeline." + e.PropertyName));
		}

		#endregion Notification

		#region Data Events
		public event EventHandler ObjectChanged;

		private void OnObjectChanged()
		{
			OnObjectChanged(EventArgs.Empty);
		}
		protected virtual void OnObjectChanged(EventArgs e)
		{
			EventHandler handler = ObjectChanged;
			if (handler != null) handler(this, e);
		}
		#endregion

		/// <summary>
		/// Returns its argument unchanged, typed as the base class; it hides the inherited static
		/// of the same name.
		/// </summary>
		public new static IreneObject ToBase(IreneObject p)
		{
			return p;
		}

		public double CalculateZ(Gas g, Temperature t)
		{
			return CalculateZ(flow.m3s, g, t);
		}

		/// <summary>
		/// Flow resistance for flow q: Reynolds number, then friction factor, then a coefficient
		/// scaled by density, temperature, compressibility, length and diameter to the fifth power.
		/// </summary>
		private double CalculateZ(double q, Gas g, Temperature t)
		{
			double z;
			double Re;
			double lambda;
            // The local shadows the diameter property and reads material.diameter, not
            // insideDiameter; material must be set.
            Length diameter = material.diameter;

			// calculate Re-number
			double area = 0.25 * Math.PI * diameter.m * diameter.m;
			double v_abs = Math.Abs(q);
			// |q| divided by area is the mean velocity, so this is velocity × diameter × density /
			// dynamic viscosity.
			Re = v_abs * diameter.m / area * g.DichtheidBedrijfsCondities / g.DynamischeViscositeit;
			// Reynolds numbers below 100 are raised to 100, which also keeps zero flow from giving
			// a zero divisor.
			Re = Math.Max(100, Re);
			// Calculate lambda (Ref. 2->Tasks->Task_0061_0262->Pipe_flow_formula)
			lambda = Math.Pow(-0.8685 * Math.Log((1.964 * Math.Log(Re) - 3.8215) / Re
							+ material.roughness.m / 3.71 / material.diameter.m), -2);
			// The first line gives an explicit estimate; this line feeds it once into the
			// Colebrook-White equation to refine it.
			lambda = Math.Pow(-2.0 * Math.Log10(2.51 / Re / Math.Sqrt(lambda)
								+ material.roughness.m / 3.71 / material.diameter.m), -2);

			// Calculate resistance
			z = Math.Pow(4 / Math.PI, 2) * g.DichtheidBedrijfsCondities
				* Pressure.atm * (t.Kelvin / 273.15)
				* lambda * g.compressibility * length.m
			/ Math.Pow(diameter.m, 5);

			// Temperature enters as Kelvin/273.15 and the fifth power of diameter, so halving the
			// diameter multiplies z by 32.
			return z;
		}

		/// <summary>
		/// Actual gas velocity at the lower of the two node pressures, where it is largest. Returns
		/// 0 when a node is missing, that pressure is at or below -1 atm, or the area is zero.
		/// </summary>
		public double CalculateMaxVelocity(Temperature t)
		{
			if (knp1 == null || knp2 == null) return 0;
			double minpRest = Math.Min(knp1.Restdruk.Pa, knp2.Restdruk.Pa);
			if (minpRest <= -Pressure.atm) return 0;		// Avoid problems when p_rest = 0 bar

			double area = 0.25 * Math.PI * material.diameter.m * material.diameter.m;
			if (area == 0) return 0;

			// Example: remaining pressure 1 atm and 273.15 K give a divisor of 2, so the velocity
			// is half of flow/area.
			return flow.m3s / area   // normal velocity
				* (t.Kelvin / 273.15)						// temperature correction
				/ (1 + minpRest / Pressure.atm);					// pressure correction
		}

		/// <summary>
		/// Volume of gas in the pipe as pipe volume times mean absolute pressure corrected to
		/// 273.15 K; returns 0 when both pressures are 0 bara.
		/// </summary>
		public double CalculateGasVolume(Pressure p1, Pressure p2, Temperature t)
		{
			double pa1 = p1.bara;
			double pa2 = p2.bara;
			// The mean absolute pressure over the pipe, normalised to 273.15 K. Example: 2 and 1
			// bara give (3 - 2/3) × 2/3 ≈ 1.56.
			double f = (pa1+pa2==0)?0:((pa1 + pa2 - (pa1 * pa2) / (pa1 + pa2)) * 2 / 3)*(273.15/t.Kelvin);
			// Uses the stored length and material.diameter, both of which must be set.
			return Math.PI * _material.diameter.m * _material.diameter.m / 4 * _length.m *f;
		}

		#region Functions
		/// <summary>
		/// Orders by the design field idx, not by Idx; a null x sorts before a non-null y.
		/// </summary>
		public static int CompareIdx(Pipeline x, Pipeline y)
		{
			if (x == null)
			{
				if (y == null)
					return 0;
				return -1;
			}
			if (y == null)
				return -1;
			return x.idx.CompareTo(y.idx);
		}

		public static int CompareZ(Pipeline x, Pipeline y)
		{
			if (x == null)
			{
				if (y == null)
					return 0;
				return -1;
			}
			if (y == null)
				return -1;
			return x.z.CompareTo(y.z);
		}

		/// <summary>
		/// Checks every segment of pp against every segment of this pipe and stops at the first
		/// intersection. A list of one point forms no segment and gives false.
		/// </summary>
		public bool Crossing(List<GeoPointD> pp)
		{
			Line2D l1 = new Line2D(PointD.Empty,pp[0].P);
			PointD p;
			for (int i = 1; i < pp.Count; i++)
			{
				// Shifts the test segment forward, so the PointD.Empty start set above is never
				// tested.
				l1.StartPt = l1.EndPt;
				l1.EndPt = pp[i].P;
				for (int j = 1; j < _dcoordinates.Count; j++)
				{
					Line2D l2 = new Line2D(_dcoordinates[j-1].P, _dcoordinates[j].P);
					if (l1.LineIntersect(l2, out p) == eLinePosition.Intersect)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sums vertex-to-vertex distances into a Length set in mm; needs at least one coordinate,
		/// since index 0 is read directly.
		/// </summary>
		public Length CalculateLength()
		{
			double l = 0;
			GeoPointD lastpt = _dcoordinates[0];
			foreach (GeoPointD pp in _dcoordinates.Skip(1))
			{
				l += pp.Distance(lastpt);
				lastpt = pp;
			}
			return new Length { mm = l };
		}

		/// <summary>
		/// New points are converted to the first point's coordinate system, and a point equal to
		/// the current last one is skipped.
		/// </summary>
		public void AddCoordinate(GeoPointD pt)
		{
			if (Coordinates.Count > 0)
			{
				if (Coordinates.First().CS != pt.CS)
					pt = pt.ToCS(Coordinates.First().CS);
				if (Coordinates.Last().Equals(pt))
					return; //skip adding identical point
			}
			Coordinates.Add(pt);
			// Refreshing the stored copy and clearing both caches keeps Bounds and Centre in step
			// with the new point.
			SetOriginalCoordinates();
			_isBoundingBoxCalculated = false;
			_centreValid = false;
		}

		/// <summary>
		/// Rebuilds the display list from the stored copy in the current display system, then
		/// recomputes bounds and centre.
		/// </summary>
		public void UpdateCoordinates()
		{
			_dcoordinates = _ocoordinates.ConvertAll(gp => gp.ToCS(Conversion.DisplayCoordinateSystem));
			CalculateBoundingBox();
		}

		private void SetOriginalCoordinates()
		{
			_ocoordinates = _dcoordinates.ConvertAll(gp=> gp.ToCS(Conversion.DisplayCoordinateSystem));
		}

		/// <summary>
		/// Splits at the nearest point to splitpoint into two clones with codes suffixed " - 1" and
		/// " - 2". Returns false if either part has fewer than two points, for example at an end;
		/// pipe1 and pipe2 are still assigned then.
		/// </summary>
		public bool Split(GeoPointD splitpoint, out Pipeline pipe1, out Pipeline pipe2)
		{
			double fraction;
			GeoPointD npt = NearestPoint(splitpoint, out fraction);
			pipe1 = CloneWithoutResults();
			pipe2 = CloneWithoutResults();
			pipe1.Code = Code + " - 1";
			pipe2.Code = Code + " - 2";
			pipe1.Coordinates.Clear();
			pipe2.Coordinates.Clear();
			GeoPointD current = Coordinates[0];
			pipe1.Coordinates.Add(current);
			bool secondPipeBegun = false;
			double distFromStart = 0;
			double pLen = CalculateLength().mm;
			for (int i = 1; i < Coordinates.Count; i++)
			{
				GeoPointD next = Coordinates[i];
				distFromStart += next.Distance(current);
				// The first vertex at or past the split fraction of the length inserts the split
				// point into both parts; AddCoordinate skips it if it equals a vertex.
				if (distFromStart / pLen >= fraction && !secondPipeBegun)
				{
					pipe1.AddCoordinate(npt);
					pipe2.AddCoordinate(npt);
					pipe2.AddCoordinate(next);
					secondPipeBegun = true;
				}
				else if (secondPipeBegun)
					pipe2.AddCoordinate(next);
				else
					pipe1.AddCoordinate(next);
				current = next;
			}

			if (pipe1.Coordinates.Count < 2 || pipe2.Coordinates.Count < 2)
				return false;

			// Stored length is shared by the same fraction: 120 m split at 0.25 gives 30 m and 90
			// m.
			pipe1.length.m = length.m * fraction;
			pipe2.length.m = length.m - pipe1.length.m;

			pipe1.consumers.Clear();
			pipe2.consumers.Clear();
			// Clones already carry the consumers, so they were cleared and re-added with counts
			// shared by the fraction: 10 split at 0.25 gives 2.5 and 7.5.
			foreach (SmallCustomer sc in consumers)
			{
				SmallCustomer sc1 = sc.Clone();
				sc1.count = sc.count * fraction;
				pipe1.AddSmallCustomer(sc1);
				SmallCustomer sc2 = sc.Clone();
				sc2.count = sc.count - sc1.count;
				pipe2.AddSmallCustomer(sc2);
			}
			return true;
		}

		/// <summary>
		/// connect profile consumer to one of splitted pipes
		/// </summary>
		/// <param name="pipe1">first pipe from split method</param>
		/// <param name="pipe2">second pipe from split method</param>
		/// <returns>returns found number of profile consumers for pipeline</returns>
		public int AttachProfileConsumerToSplitParts(Pipeline pipe1, Pipeline pipe2)
		{
			// Matches on this pipe's Code, which the split parts no longer share, so call it with
			// the original pipe after Split.
			var profileconsumers = Parent.ProfileConsumers.Where(x => x.pipelineId == this.Code);
			int cnt = 0;
			foreach (ProfileConsumer pc in profileconsumers)
			{
				double fraction1;
				double fraction2;

				// A fraction of 1 or more on pipe1 means its nearest point is pipe1's far end,
				// which is taken as lying on pipe2.
				pc.Position.P.Nearest(pipe1.Coordinates.Select(xx => xx.P).ToArray(), out fraction1);
				pc.Position.P.Nearest(pipe2.Coordinates.Select(xx => xx.P).ToArray(), out fraction2);

				//If the point is not on pipe 1 or pipe 2, we assume it was in the middle and goes to pipe1.
				if (fraction1 >= 1)
				{
					UpdateProfileConsumer(pipe2, pc, fraction2);
					cnt++;
				}
				else
				{
					UpdateProfileConsumer(pipe1, pc, fraction1);
					cnt++;
				}
			}
			return cnt;
		}

		/// <summary>
		/// Runs inside BeginEdit/EndEdit so the change is recorded; a consumer with a node is moved
		/// to the node found at the pipe end nearer to it.
		/// </summary>
		private void UpdateProfileConsumer(Pipeline pipe, ProfileConsumer profileConsumer, double fraction)
		{
			profileConsumer.BeginEdit();
			if(profileConsumer.Node!=null)
			{
				GeoPointD gp = fraction < 0.5 ? pipe.Coordinates.First() : pipe.Coordinates.Last();
				profileConsumer.Node = Parent.qt.Find(gp.P);

			}
			profileConsumer.pipelineId = pipe.Code;
			profileConsumer.EndEdit();
		}

		#region Modification Functions

		/// <summary>
		/// Snapshot before a design run; a non-null _originalDiameter is what marks a backup as
		/// present.
		/// </summary>
		public void BackupForDesign()
		{
			_originalDiameter = _material;
			_originalState = state;
		}

		/// <summary>
		/// Writes the fields directly, so no change events are raised, and clears the backup.
		/// </summary>
		public void RestoreForDesign()
		{
			if (_originalDiameter != null)
			{
				_material = _originalDiameter;
				_state = _originalState;
				_originalDiameter = null;
				_originalState = eState.OutOfService;
			}
		}

		public void SetToOriginalDiameter()
		{
			_material = _originalDiameter;
		}

		/// <summary>
		/// Raises a state change through the property, but only when a backup exists; the backup is
		/// kept.
		/// </summary>
		public void AcceptDesign()
		{
			if (_originalDiameter != null)
			{
				state = eState.InService;
			}
		}

		[TypeConverter(typeof(LocalizedEnumConverter))]
		public enum eDesignDifference
		{
			[LocalizedDescription("Pipeline1")]
			smaller = 0,
			[LocalizedDescription("Pipeline2")]
			same,
			[LocalizedDescription("Pipeline3")]
			larger
		}

		/// <summary>
		/// Compares material.diameter in metres against the backed-up material; without a backup
		/// the result is same.
		/// </summary>
		public eDesignDifference DesignDiameterDifference()
		{
			if (_originalDiameter != null)
			{
				if (_material.diameter.m - _originalDiameter.diameter.m < 0)
					return eDesignDifference.smaller;
				if (_material.diameter.m - _originalDiameter.diameter.m > 0)
					return eDesignDifference.larger;
			}
			return eDesignDifference.same;
		}

		public string StrDesignDifference()
		{
			if (_originalDiameter != null)
			{
				if (_material.diameter.m - _originalDiameter.diameter.m < 0)
					return string.Format(Messages.Pipeline11, _originalDiameter, _material);
				if (_material.diameter.m - _originalDiameter.diameter.m > 0)
					return string.Format(Messages.Pipeline12, _originalDiameter, _material);
				return string.Format(Messages.Pipeline13, _originalDiameter, _material);
			}
			return string.Empty;
		}

		#endregion



		/// <summary>
		/// With two or more points the cached centre is refreshed as well; one point gives a
		/// zero-size box on it, none a zero-size box at the origin.
		/// </summary>
		public void CalculateBoundingBox()
		{
			double maxx = double.MinValue;
			double maxy = double.MinValue;
			double minx = double.MaxValue;
			double miny = double.MaxValue;
			if (_dcoordinates.Count > 1)
			{
				foreach (GeoPointD gp in _dcoordinates)
				{
					maxx = Math.Max(maxx, gp.X);
					maxy = Math.Max(maxy, gp.Y);
					minx = Math.Min(minx, gp.X);
					miny = Math.Min(miny, gp.Y);
				}
				_centre = LineCentre(ref _centreDirection);
				_centreValid = true;
			}
			else if (_dcoordinates.Count == 1)
			{
				maxx = minx = _dcoordinates.First().X;
				maxy = miny = _dcoordinates.First().Y;
			}
			else
			{
				maxx = minx = 0;
				maxy = miny = 0;
			}
			_bounds = new RectangleD(minx, miny, Math.Abs(minx - maxx), Math.Abs(miny - maxy));
			_isBoundingBoxCalculated = true;
		}

		/// <summary>
		/// Sum of count × Qt(temperature) over customers with a definition; those without one are
		/// skipped.
		/// </summary>
		public Flow SCConsumption(Temperature temperature)
		{
			Flow scons = new Flow();
			foreach (SmallCustomer sc in consumers)
			{
				if (sc.smallCustomerDefinition != null)
					scons += sc.count * sc.smallCustomerDefinition.Qt(temperature);
			}
			return scons;
		}
		public Flow SumQmaxConsumption()
		{
			Flow scons = new Flow();
			foreach (SmallCustomer sc in consumers)
			{
				if (sc.smallCustomerDefinition != null)
					scons += sc.count * sc.smallCustomerDefinition.qmax;
			}
			return scons;
		}
		
		/// <summary>
		/// Counts can be fractional after Split, so this returns a double.
		/// </summary>
		public double NumberOfCustomers()
		{
			return _consumers.Sum(c => c.count);
		}

		/// <summary>
		/// True when the nearest point on the line is closer than tolerance.
		/// </summary>
		public bool ClosestNode(GeoPointD pp, out GeoPointD pl, out GeoPointD pc, double tolerance)
		{
			ClosestNode(pp, out pl, out pc);
			return pl.Distance(pp) < tolerance;
		}

		/// <summary>
		/// pl is the nearest point on the line; pc is the start when that point lies in the first
		/// half of the length, otherwise the end.
		/// </summary>
		public void ClosestNode(GeoPointD pp, out GeoPointD pl, out GeoPointD pc)
		{
			double fraction;
			pl = NearestPoint(pp, out fraction);
			pc = fraction < 0.5 ? Coordinates.First() : Coordinates.Last();
		}
	
		/// <summary>
		/// Steps up through Mats until the diameter reaches zz times the current one, sMax steps
		/// are taken or the list ends; returns the steps taken. Example: zz 1.5 and 0.1 m target
		/// 0.15 m. zz of 1 or less changes nothing.
		/// </summary>
		public int IncreaseDiamMax(double zz, int sMax, List<MaterialDiameter> Mats)
		{
			if (zz <= 1) return 0;
			int cnt = 0;
			double diax = zz * _material.diameter.m;
			// If the current material is not in Mats, IndexOf gives -1 and the first step lands on
			// Mats[0].
			int index = Mats.IndexOf(_material);
			while (_material.diameter.m < diax && cnt < sMax)
			{
				if (index == Mats.Count - 1)
					break;
				_material = Mats[++index];
				++cnt;
			}
			return cnt;
		}

		/// <summary>
		/// Moves to the next entry in Mats and returns 1, or 0 when already at the last entry.
		/// </summary>
		public int IncreaseDiam(List<MaterialDiameter> Mats)
		{
			int index = Mats.IndexOf(_material);
			if (index == Mats.Count - 1) return 0;
			_material = Mats[++index];
			return 1;
		}

		/// <summary>
		/// Distance to the nearer end and that end point; a tie goes to the start.
		/// </summary>
		public double DistanceEndNode(GeoPointD pos, out GeoPointD pt)
		{
			double d1 = Coordinates.First().Distance(pos);
			double d2 = Coordinates.Last().Distance(pos);
			if (d1 > d2)
			{
				pt = _dcoordinates.Last();
				return d2;
			}
			pt = _dcoordinates.First();
			return d1;
		}

		public override double DistanceToPoint(GeoPointD pt0) 
		{
			double fraction;
			GeoPointD np = NearestPoint(pt0, out fraction);
			return pt0.Distance(np);
		}

		/// <summary>
		/// Finds the point at half the pipeline length
		/// </summary>
		/// <param name="direction">returns angle at the centre point, according x-axis</param>
		/// <returns>the point at half the pipeline length</returns>
		public PointD LineCentre(ref double direction)
		{
			// If the first point is invalid, Empty is returned and direction is left unchanged.
			GeoPointD p1 = Coordinates[0];
			if (p1.IsInvalid)
				return PointD.Empty;
			double dis = 0;
			double tdis = 0.5 * CalculateLength().mm;

			double pdis;
			// The first pass compares the start with itself, adding zero; the walk stops on the
			// segment that passes half the length.
			foreach (GeoPointD p2 in Coordinates)
			{
				pdis = p1.Distance(p2);
				if (dis + pdis > tdis)
				{
					direction = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);
					// Example: segments of 30 and 70 give half-length 50, so f = (50 - 30) / 70 on
					// the second segment; direction is that segment's angle in radians.
					double f = (tdis - dis) / pdis;
					return new PointD(p1.X + (p2.X - p1.X) * f, p1.Y + (p2.Y - p1.Y) * f);
				}
				dis += pdis;
				p1 = p2;
			}
			// Reached when half the length is never passed, such as a single point or zero length;
			// direction is then left unchanged.
			return p1.P;
		}

		/// <summary>
		/// Finds the first point in the pipeline
		/// </summary>
		/// <param name="direction">Returns angle at the node point pipeline, according x-axis</param>
		/// <returns>the firstpoint (start-point) of the pipeline</returns>
		public PointD FirstNode(ref double direction)
		{
			if (Coordinates.Count > 1)
			{
				direction = Math.Atan2(Coordinates[1].Y - Coordinates[0].Y,
										 Coordinates[1].X - Coordinates[0].X);
			}
			else
			{
				direction = 0;
			}
			return Coordinates[0].P;
		}

		/// <summary>
		/// Finds the last point in the pipeline
		/// </summary>
		/// <param name="direction">Returns angle at the node point pipeline, according x-axis</param>
		/// <returns>the last point (end-point) of the pipeline</returns>
		public PointD LastNode(ref double direction)
		{
			if (Coordinates.Count > 1)
			{
				PointD pp = Coordinates[Coordinates.Count - 2].P;
				direction = Math.Atan2(Coordinates.Last().Y - pp.Y,
										 Coordinates.Last().X - pp.X);
			}
			else
			{
				direction = 0;
			}
			return Coordinates.Last().P;
		}

		/// <summary>
		/// fraction comes from PointD.Nearest; Split and ClosestNode treat it as the share of the
		/// length from the start.
		/// </summary>
		public GeoPointD NearestPoint(GeoPointD pt0, out double fraction)
		{
			PointD[] pts = Coordinates.Select(gp => gp.P).ToArray();
			PointD np;
			GeoPointD gpt = Coordinates[0];
			// The query point is converted to the first coordinate's system before the projection.
			gpt = pt0.ToCS(gpt.CS); //get the same coordinatesystem for all points
			np = gpt.P.Nearest(pts, out fraction);
			return new GeoPointD(np, Conversion.DisplayCoordinateSystem);
		}

		#endregion

		#region Undo/Redo

		/// <summary>
		/// Full copy, including flow, speed and design fields; the same knp objects are assigned,
		/// so both pipes share the end nodes.
		/// </summary>
		public Pipeline Clone()
		{
			Pipeline p = CloneWithoutResults();
			p._flow.m3h = _flow.m3h;
			p._speed.ms = _speed.ms;
			p.knp1 = knp1;
			p.knp2 = knp2;
			p.n = n;
			p.idx = idx;
			p.z = z;
			p.dp2 = dp2;
			return p;
		}

		/// <summary>
		/// Geometry, caches, customers and CML data are copied; the material object is shared.
		/// Writing length.m keeps the constructor's subscription on the new Length.
		/// </summary>
		private Pipeline CloneWithoutResults()
		{
			Pipeline p = new Pipeline //deep copy
							{
							_parent = _parent,
							Idx = Idx,
							_name = _name,
							_code = _code,
							_state = _state,
							_year = _year,
							_bounds = _bounds,
							_centre = _centre,
							_centreDirection = _centreDirection,
							_centreValid = _centreValid,
							_isBoundingBoxCalculated = _isBoundingBoxCalculated,
							_material = _material
							};
			p.length.m = _length.m;
			p._CMLdata = (_CMLdata != null) ? _CMLdata.Clone() : null;
			// Clones are added through AddSmallCustomer so the new pipe subscribes to its own
			// copies.
			foreach (SmallCustomer s in _consumers)
				p.AddSmallCustomer(s.Clone());
			p._ocoordinates = new List<GeoPointD>(_ocoordinates);
			p._dcoordinates = new List<GeoPointD>(_dcoordinates);

			return p;
		}

		/// <summary>
		/// Overwrites destination with this pipe's non-result data; state and material go through
		/// their properties, so destination raises change events when they differ.
		/// </summary>
		private void CopyWithoutResults(Pipeline destination)
		{
			// Set on this object for the copy and reset in finally even if a step throws.
			dontRunHandler = true;
			try
			{
				destination._parent = _parent;
				destination.Idx = Idx;
				destination._name = _name;
				destination._code = _code;
				destination.state = _state;
				destination._year = _year;
				destination._bounds = _bounds;
				destination._centre = _centre;
				destination._centreDirection = _centreDirection;
				destination._centreValid = _centreValid;
				destination._isBoundingBoxCalculated = _isBoundingBoxCalculated;
				destination.material = _material;
				// Copies into the destination's existing Length and CML data instead of replacing
				// them.
				_length.CopyTo(destination._length);
				if (_CMLdata != null)
					_CMLdata.CopyTo(ref destination._CMLdata);
				destination._consumers.Clear();
				foreach (SmallCustomer s in _consumers)
					destination.AddSmallCustomer(s.Clone());
				destination._ocoordinates = new List<GeoPointD>(_ocoordinates);
				destination._dcoordinates = new List<GeoPointD>(_dcoordinates);
			}
			finally
			{
				dontRunHandler = false;
			}
		}

		public Pipeline UndoClone() // maakt copie van Pipeline-item (zonder waarden van berekeningen) op savepoint voor Undo actie
		{
			// Built from the BeginEdit snapshot, so it is only valid while that snapshot exists,
			// and linked back to the live object.
			Pipeline p = _savedState.CloneWithoutResults();
			p._referenceCurrent = this;
			return p;
		}

		private Pipeline _referenceCurrent = null;
		private Pipeline _savedState;

		/// <summary>
		/// Called on an undo copy: the saved and live contents swap, so calling it again switches
		/// back, which gives redo.
		/// </summary>
		public override void Restore()
		{
			if (_referenceCurrent == null) return;
			Pipeline r = _referenceCurrent;
			SwapCopy(r, this);
			r._isBoundingBoxCalculated = false;
			r.OnRestored();
		}

		/// <summary>
		/// value1 is cloned first because the next line overwrites it.
		/// </summary>
		private static void SwapCopy(Pipeline value1, Pipeline value2)
		{
			Pipeline copyvalue1 = value1.CloneWithoutResults();
			value2.CopyWithoutResults(value1);
			copyvalue1.CopyWithoutResults(value2);
		}

		/// <summary>
		/// Fixed keys; InService and any unlisted value map to "msOpen".
		/// </summary>
		public static string StateToString(eState state)
		{
			switch (state)
			{
				case eState.Design:
					return "msDesign";
				case eState.OutOfService:
					return "msDecommissioned";
				case eState.Projected:
					return "msProjected";
				default:
					return "msOpen";
			}
		}

		#region edit and save point functions
		private void SaveCurrentState()
		{
			_savedState = Clone();
		}

		/// <summary>
		/// Only the first call snapshots; nested calls while editing are ignored.
		/// </summary>
		public override void BeginEdit()
		{
			if (!editing)
			{
				editing = true;
				IsChanged = false;
				SaveCurrentState();
			}
		}

		public override void CancelEdit()
		{
			if (editing)
			{
				editing = false;
				IsChanged = false;
				CancelChanges();
			}
		}

		/// <summary>
		/// Copies the snapshot back into this object and discards it; with no snapshot nothing
		/// changes.
		/// </summary>
		public override void CancelChanges()
		{
			if (_savedState != null)
			{
				_savedState.CopyWithoutResults(this);
				_savedState = null;
			}
		}

		/// <summary>
		/// The undo entry must be made before the snapshot is cleared below, as UndoClone reads it;
		/// new objects get no undo entry.
		/// </summary>
		public override void EndEdit()
		{
			if (editing)
			{
				editing = false;
				if (IsChanged)
				{
					IsChanged = false;
					if (!IsNew)
						UndoRedo.Instance.InsertInUndoRedoForModify(UndoClone());
					OnObjectChanged();
				}
			}
			_savedState = null;
		}

		#endregion
		#endregion

		#region Comparer

		/// <summary>
		/// Orders by Idx, unlike CompareIdx which uses the design field idx.
		/// </summary>
		public class IdxComparer : IComparer<Pipeline>
		{
			public int Compare(Pipeline p1, Pipeline p2)
			{
				return p1.Idx.CompareTo(p2.Idx);
			}
		}
		#endregion
	}
}
