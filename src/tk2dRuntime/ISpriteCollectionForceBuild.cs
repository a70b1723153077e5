using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Implementers check UsesSpriteCollection first so ForceBuild runs only on parts using the
	/// changed collection.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		// Return true if this spriteCollection is in use by this component
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		// This function can tell all the objects using the sprite collection to update
		// It is called when the sprite collection data is changed externally
		void ForceBuild();
	}
}
