using System;
using System.Runtime.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// An appearance linked to a root appearance: its own values come first, and the root
	/// supplies the values it does not set.
	/// </summary>
	[Serializable]
	public class LinkedAppearance : Appearance
	{
		private Appearance rootAppearance;

		/// <summary>
		/// Creates an appearance linked to the given root, or to none.
		/// </summary>
		public LinkedAppearance( Appearance rootAppearance )
		{
			this.rootAppearance = rootAppearance;
		}

		/// <summary>
		/// Creates a linked appearance from serialized data; it has no root.
		/// </summary>
		protected LinkedAppearance( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		/// <summary>
		/// Returns true if the appearance is linked to a root.
		/// </summary>
		public bool HasRootAppearance
		{
			get { return null != this.rootAppearance; }
		}

		/// <summary>
		/// The root appearance; null if there is none.
		/// </summary>
		public Appearance RootAppearance
		{
			get { return this.rootAppearance; }
		}

		/// <summary>
		/// Merges this appearance's own values, then the root's.
		/// </summary>
		public override void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps )
		{
			base.MergeData( ref target, ref requestedProps );

			if ( this.HasRootAppearance )
				this.rootAppearance.MergeData( ref target, ref requestedProps );
		}
	}
}
