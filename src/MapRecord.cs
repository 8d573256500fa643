/*◇-----オートマップ 1マス-----◇*/
public class MapRecord {
	public int mapchip;	//MenuMap image index
}
