using UnityEngine;

namespace com.renvoto.flagsplus {
/// <summary>
/// Gives the viewer's flag string, shows a flag selector and returns flag textures by id.
/// </summary>
public interface  IFlagsPlus {

	string getViewerFlag();
	 void displayFlagsSelectorMenu();
	Texture2D getFlag(string flagId);
}
}
