/*
 * Holds helper types for SubGrid's calculations. Mesh corrects flows around one loop of pipes from
 * the head-loss mismatch of the loop, and can pin loop-end node pressures to regulator set-points.
 * The design classes carry per-station design choices and results. Two comparers and an
 * array-backed priority queue order knp values and (knp, double) tuples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using System.Collections;

namespace DalvaNex
{
    public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid>
    {
        #region Mesh class
        private partial class Mesh {
            /// <summary>
            /// Pipes traversed in the loop's reference direction count positive; PipesBA pipes
            /// count negative, so corrections are applied with opposite signs.
            /// </summary>
            public List<Pipe> PipesAB = new List<Pipe>();
            public List<Pipe> PipesBA = new List<Pipe>();
            
            private double _perr = double.MaxValue;
            

			/// <summary>
			/// Computes the loop flow correction as error divided by the derivative: sum1 is the
			/// signed head loss Σw·|q|·q, the error is sum1 minus pp, and the derivative of w·|q|·q
			/// is 2·w·|q|. Example: one AB pipe with w=1, q=2 and pp=0 gives sum1=4, sum2=2, error
			/// 4 and correction 4/2/2 = 1, so CorrQ lowers q to 1.
			/// </summary>
			public double Qcorr()
            {
                double sum1 = PipesAB.Sum(p => p.w * Math.Abs(p.q) * p.q) - PipesBA.Sum(p => p.w * Math.Abs(p.q) * p.q);
                double sum2 = PipesAB.Sum(p => p.w * Math.Abs(p.q)) + PipesBA.Sum(p => p.w * Math.Abs(p.q));
                // With no flow in any pipe the derivative is zero: a zero target means the loop is
                // balanced, otherwise a unit correction moves flows off zero and the maximal error
                // keeps the loop reported as unconverged.
                if (sum2 == 0) {
                    if (pp == 0) {
                        _perr = 0;
                        _qcor = 0;
                    } else {
                        _perr = double.MaxValue; // return large error
                        _qcor = 1;
                    }
                } else {
                    _perr = sum1 - pp;
                    _qcor = _perr / sum2 / 2;
                }
                return _qcor;
            }

            /// <summary>
            /// Applies a correction supplied by the caller with the same sign convention as the
            /// stored one.
            /// </summary>
            public void CorrQ(double q)	{
                foreach (Pipe p in PipesAB)	p.q -= q;
                foreach (Pipe p in PipesBA)	p.q += q;
            }

            /// <summary>
            /// Uses the value saved by the last Qcorr call, so Qcorr must run first.
            /// </summary>
            public void CorrQ()	{
                foreach (Pipe p in PipesAB)	p.q -= _qcor;
                foreach (Pipe p in PipesBA)	p.q += _qcor;
            }

            /// <summary>
            /// Only stations that sit on the node, are open and have a regulator count; when
            /// neither end has one, nA and nB are cleared.
            /// </summary>
            public void FillStationData(SubGrid sg, Node A, Node B) {
                stA = sg.Stations.Find(s => s.node != null && s.node.n == A.idx && s.Limited== Station.eStationLimited.open && s.regulator != null);
                stB = sg.Stations.Find(s => s.node != null && s.node.n == B.idx && s.Limited== Station.eStationLimited.open && s.regulator != null);
                if ((stA != null) || (stB != null)) {
                    nA = A; nB = B;
                } else {
                    nA = null; nB = null;
                }
            }

            /// <summary>
            /// Returns currentpressure unchanged when no end has a regulating station. Otherwise
            /// the throughput of each station node is its own demand plus PipesA flows minus PipesB
            /// flows, its pressure is set from the station set-point scaled by 1e-10 from Pa2, and
            /// the result is the pressure difference between the two ends. An end without a station
            /// keeps its existing pressure.
            /// </summary>
            public double CalcPP(DateTime dt, Temperature Ta, CapacityOptions capaOptions, double currentpressure) {
                if (stA == null && stB == null) return currentpressure;
                if (stA != null) {
                    Flow q = new Flow { m3h = nA.q + nA.PipesA.Sum(p => p.q) - nA.PipesB.Sum(p => p.q) };
                    nA.p = stA.Pset(q, stA.pin, dt, Ta, capaOptions).Pa2 * 1e-10;
                }
                if (stB != null) {
                    Flow q = new Flow { m3h = nB.q + nB.PipesA.Sum(p => p.q) - nB.PipesB.Sum(p => p.q) };
                    nB.p = stB.Pset(q, stB.pin, dt, Ta, capaOptions).Pa2 * 1e-10;
                }
                return nA.p - nB.p;
            }
        }
        #endregion
		
        #region Station design data

	    public class StationDesignType 	        {
            public bool Available	            { get; set; }
            public string Id	                { get; set; }
            public double MaxCapa	            { get; set; }
            public double Price	                { get; set; }
	        public StationDesignType This => this;	        
	    }

        public class StationDesignData
        {
            internal double oldqmax, oldqmin;
            public Station St										{ get; set; }
            public bool InDesign									{ get; set; }
            public double CalcCapacity                              { get; set; }
            public double CalcPressure                              { get; set; }
            public StationDesignType Sdt                            { get; set; }
            public StationDesignData(Station st) { St = st;	}
        }

        public class StationDesignResult {
            public Dictionary<Station,StationDesignType> Design;
            
            /// <summary>
            /// Position of this result in StationDesignResults.
            /// </summary>
            public int Index => StationDesignResults.IndexOf(this);
            
            public double TotCapacity { get; set; }
            public double TotCost { get; set; }
            public double MaxMargin { get; set; }
            public double MinPressure { get; set; } 
            public PointD MinLoc { get; set; }              // Location of Minimum pressure
            public bool Ok { get; set; }
        }
        #endregion

        #region TupleItem2Compare
        /// <summary>
        /// Orders tuples by their double alone; the knp parts are ignored, so equal doubles compare
        /// equal.
        /// </summary>
        public class TupleItem2Compare : IComparer<Tuple<knp,double>> {
            public int Compare(Tuple<knp,double> a, Tuple<knp,double> b) {
                return a.Item2.CompareTo(b.Item2);
            }
        }
        #endregion

        #region Priority Queue
        /// <summary>
        /// Keeps the element that compares greatest at index 0; Push and Pop restore the order by
        /// moving items along n/2 parent and n*2 child links.
        /// </summary>
        private class PriorityQueue<T>
        {
            private IComparer<T> comparer;
            private T[] heap;

            public int Count { get; private set; }

            public PriorityQueue() : this(null) { }
            public PriorityQueue(int capacity) : this(capacity, null) { }
            public PriorityQueue(IComparer<T> comparer) : this(16, comparer) { }

            public PriorityQueue(int capacity, IComparer<T> comparer)
            {
                this.comparer = comparer ?? Comparer<T>.Default;
                heap = new T[capacity];
            }

            public void Push(T v)
            {
                // Doubles the array when it is full.
                if (Count >= heap.Length) Array.Resize(ref heap, Count * 2);
                heap[Count] = v;
                ShiftUp(Count++);
            }

            public T Pop()
            {
                // Calling Top first makes Pop on an empty queue throw before Count is decremented.
                T top = Top();
                heap[0] = heap[--Count];
                if (Count > 0) ShiftDown(0);
                return top;
            }

            public T Top()
            {
                if (Count > 0) return heap[0];
                throw new InvalidOperationException("No element in priorityqueue");
            }

            private void ShiftUp(int n)
            {
                T item = heap[n];
                for (int parent = n / 2; n > 0 && comparer.Compare(item, heap[parent]) > 0; n = parent, parent /= 2)
                    heap[n] = heap[parent];
                heap[n] = item;
            }

            private void ShiftDown(int n)
            {
                T item = heap[n];
                for (int child = n * 2; child < Count; child *= 2)
                {
                    // Follows the larger of the two children so the item moved down ends above
                    // both.
                    if (child + 1 < Count && comparer.Compare(heap[child + 1], heap[child]) > 0) child++;
                    if (comparer.Compare(item, heap[child]) >= 0) break;
                    heap[n] = heap[child];
                    n = child;
                }
                heap[n] = item;
            }
        }
        #endregion

        #region knp comparer
        /// <summary>
        /// Orders knp values by their n field.
        /// </summary>
        private class knpComp : Comparer<knp>
        {
            public override int Compare(knp a, knp b) => a.n.CompareTo(b.n);
        }
        #endregion

    }
}
