/*
 * Checks the base keyed collection and sub-object rules through a minimal item and collection: key
 * lookup, refusal of duplicate keys and, unless allowed, empty keys, change and disposal notices,
 * and resource strings formatted with arguments.
 */
using System;
using Infragistics.Shared;
using Xunit;

namespace Win.Tests
{
	// The foundation rules that the keyed collections, sub objects and strings rest on.
	public class SharedTests
	{
		private enum TestPropIds { Name }

		private class Item : KeyedSubObjectBase
		{
			public Item( string key ) : base( key ) { }
			/// <summary>
			/// Raises a change notice carrying the test's single property id.
			/// </summary>
			public void Change() { this.NotifyPropChange( TestPropIds.Name ); }
		}

		private class Items : KeyedSubObjectsCollectionBase
		{
			/// <summary>
			/// Set per instance, so one test can compare strict and lenient collections.
			/// </summary>
			private bool allowEmpty;
			public Items( bool allowEmpty ) { this.allowEmpty = allowEmpty; }
			public override bool AllowEmptyKeys { get { return this.allowEmpty; } }
			protected override int InitialCapacity { get { return 2; } }
			public override bool IsReadOnly { get { return false; } }
			public int Add( Item item ) { return this.InternalAdd( item ); }
			public Item this[ string key ] { get { return (Item)this.GetItem( key ); } }
		}

		[Fact]
		public void KeyedCollectionsRefuseDuplicateAndEmptyKeys()
		{
			Items items = new Items( false );
			Item a = new Item( "a" );
			items.Add( a );

			Assert.Same( a, items[ "a" ] );
			// A missing key gives null, not an exception.
			Assert.Null( items[ "b" ] );
			Assert.Throws<ArgumentException>( () => items.Add( new Item( "a" ) ) );
			Assert.Throws<ArgumentException>( () => items.Add( new Item( "" ) ) );
			// Both refused adds left the collection with its one item.
			Assert.Single( items );

			Items lenient = new Items( true );
			// When empty keys are allowed, null and "" are both accepted and are not treated as
			// duplicates of each other.
			lenient.Add( new Item( null ) );
			lenient.Add( new Item( "" ) );
			Assert.Equal( 2, lenient.Count );
		}

		[Fact]
		public void SubObjectsReportChangesAndDisposal()
		{
			Item item = new Item( "a" );
			PropChangeInfo change = null;
			SubObjectBase disposed = null;
			item.SubObjectPropChanged += info => change = info;
			item.SubObjectDisposed += sender => disposed = sender;

			item.Change();
			Assert.Same( item, change.Source );
			Assert.Equal( TestPropIds.Name, change.PropId );

			item.Dispose();
			// A second Dispose does not throw, and the disposal notice names the item.
			item.Dispose();
			Assert.True( item.Disposed );
			Assert.Same( item, disposed );
		}

		[Fact]
		public void StringsAreFormattedWithTheirArguments()
		{
			Assert.Equal( "Count = 3", SR.GetString( "CollectionCount", 3 ) );
			Assert.Contains( "'sets'", SR.GetString( "DuplicateStyleSetName", "sets" ) );
			// An unknown resource name gives null.
			Assert.Null( SR.GetString( "NoSuchString" ) );
		}
	}
}
