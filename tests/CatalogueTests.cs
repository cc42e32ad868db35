/*
 * Checks catalogue lookups: known slots give their asset paths, slots past the end give null or no
 * costumes, and a prefab stays loaded until DestroyAll.
 */
using Xunit;

public class CatalogueTests : SceneTest
{
	[Fact]
	public void SlotsGiveTheirEntriesAndNothingPastTheEnd()
	{
		Assert.Equal("Characters/Skate Characters/Bomber Girl", Scene.Catalogue.GetCharacter(4, 0).Path);
		Assert.Equal("Skateboards/CatBoard", Scene.Catalogue.GetBike(2, 0).Path);
		Assert.Equal("Gliders/Handglider_Sam", Scene.Catalogue.GetGlider(8, 0).Path);
		for (int slot = 0; slot <= 5; slot++)
		{
			Assert.Equal(1, Scene.Catalogue.GetCharacterCostumeCount(slot));
		}
		// Slot 6 is past the last of the six characters.
		Assert.Equal(0, Scene.Catalogue.GetCharacterCostumeCount(6));
		Assert.Null(Scene.Catalogue.GetCharacter(6, 0));
		Assert.Null(Scene.Catalogue.GetBike(6, 0));
		Assert.Null(Scene.Catalogue.GetGlider(16, 0));
	}

	[Fact]
	public void PrefabsLoadFromTheirPathAndUnloadWithTheEntriesKept()
	{
		BMXCharacterAssetData board = Scene.Catalogue.GetBike(2, 0);
		UnityEngine.GameObject prefab = board.Prefab;
		Assert.Equal("Skateboards/CatBoard", prefab.name);
		Assert.Same(prefab, board.Prefab);

		// DestroyAll keeps the entry objects but drops their prefab, so the next read loads a new
		// one.
		Scene.Catalogue.DestroyAll();
		Assert.Same(board, Scene.Catalogue.GetBike(2, 0));
		Assert.NotSame(prefab, board.Prefab);
	}
}
