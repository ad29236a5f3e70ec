using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class for objects that release resources when they are disposed.
	/// </summary>
	public abstract class DisposableObject : IDisposable
	{
		#region Private Members

		private bool disposed = false;

		#endregion //Private Members

		#region Properties

		/// <summary>
		/// Returns true once the object has been disposed.
		/// </summary>
		public bool Disposed
		{
			get { return this.disposed; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Disposes the object. A second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if ( this.disposed )
				return;

			this.disposed = true;
			this.OnDispose();
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Called once when the object is disposed.
		/// </summary>
		protected virtual void OnDispose()
		{
		}

		/// <summary>
		/// Throws an ObjectDisposedException if the object has been disposed.
		/// </summary>
		protected internal void VerifyNotDisposed()
		{
			if ( this.disposed )
				throw new ObjectDisposedException( this.GetType().Name );
		}

		#endregion //Methods
	}
}
