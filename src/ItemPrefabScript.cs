/*
 * A menu-creatable asset describing one item: name, French and English button sprites, the object
 * sprite with its scales, a movement order string and a vision angle.
 */
using UnityEngine;

[CreateAssetMenu]
public class ItemPrefabScript : ScriptableObject
{
    [Header("Name")] 
    public string Name;
    
    [Header("Sprite")] 
    public Sprite ButtonSpriteFR;
    public Sprite ButtonSpriteEN;
    public Vector2 ScaleButtonSprite;
    
    [Space]
    public Sprite ObjectSprite;
    public Vector2 ScaleObjectSprite;
    
    [Header("Function")]
    public string MovementOrdre;
    
    [Header("FOV")]
    public int angleVision;
}
