using Xunit;

public class CatalogueTests : SceneTest
{
	private readonly BMXCharaceBikeManager m_Catalogue;

	public CatalogueTests()
	{
		m_Catalogue = GameScene.Build().Catalogue;
	}

	[Fact]
	public void SlotsGiveTheirEntriesAndNothingPastTheEnd()
	{
		Assert.Equal("Characters/Skate Characters/Bomber Girl", m_Catalogue.GetCharacter(4, 0).Path);
		Assert.Equal("Skateboards/CatBoard", m_Catalogue.GetBike(2, 0).Path);
		Assert.Equal("Gliders/Handglider_Sam", m_Catalogue.GetGlider(8, 0).Path);
		for (int slot = 0; slot <= 5; slot++)
		{
			Assert.Equal(1, m_Catalogue.GetCharacterCostumeCount(slot));
		}
		Assert.Equal(0, m_Catalogue.GetCharacterCostumeCount(6));
		Assert.Null(m_Catalogue.GetCharacter(6, 0));
		Assert.Null(m_Catalogue.GetBike(6, 0));
		Assert.Null(m_Catalogue.GetGlider(16, 0));
	}

	[Fact]
	public void PrefabsLoadFromTheirPathAndUnloadWithTheEntriesKept()
	{
		BMXCharacterAssetData board = m_Catalogue.GetBike(2, 0);
		UnityEngine.GameObject prefab = board.Prefab;
		Assert.Equal("Skateboards/CatBoard", prefab.name);
		Assert.Same(prefab, board.Prefab);

		m_Catalogue.DestroyAll();
		Assert.Same(board, m_Catalogue.GetBike(2, 0));
		Assert.NotSame(prefab, board.Prefab);
	}
}
