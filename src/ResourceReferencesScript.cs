using System.Collections.Generic;
using UnityEngine;

public class ResourceReferencesScript : MonoBehaviour
{
    public List<Sprite> RaceSprites = new List<Sprite>();
    // Start is called before the first frame update
    void Start()
    {
        // Keeps RaceSprites available across scene loads; a second copy appears each time a scene
        // that holds this object loads again.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
