/*◇-----異次元オートマップ 1マス-----◇*/
public class IjigenMapData {
	public int map;	//MenuMap image index
}
