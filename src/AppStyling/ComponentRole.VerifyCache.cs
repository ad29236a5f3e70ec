namespace Infragistics.Win.AppStyling
{
	public abstract partial class ComponentRole
	{
		/// <summary>
		/// Rebuilds the cache: the style manager of the role's style set, its version, the merged
		/// component style and the resolution order it gives.
		/// </summary>
		private void VerifyCacheImpl()
		{
			lock ( this.SyncObject )
			{
				StyleManager manager = StyleManager.FromComponentRole( this );
				ComponentStyleInfo info = manager.CreateComponentStyleInfo( this );

				this.managerVersion = manager.StyleVersion;
				this.info = info;
				this.resolutionOrderInfo = new ResolutionOrderInfo( info.ResolutionOrder );
				this.manager = manager;
			}
		}
	}
}
