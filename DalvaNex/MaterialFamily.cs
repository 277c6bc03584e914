/*
 * Holds a material family's index and name. A copy shares nothing the original can change, because
 * both fields are an int and a string.
 */
namespace DalvaNex
{
	public class MaterialFamily
	{
		private string _name;
		public int Idx
		{
			get;
			set;
		}
		public string name 
		{
			get {return _name;}
			set {_name = value;}
		}
		
		public MaterialFamily Clone()
		{
			return (MaterialFamily) MemberwiseClone();
		}
		
		public void CopyTo(MaterialFamily destination)
		{
			destination.Idx = Idx;
			destination._name = _name;
		}
	}
}
