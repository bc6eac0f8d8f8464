/*
 * Declares an empty sprite type that takes all its behaviour from TSprite.
 */
using UnityEngine;

public class Boss : TSprite {

}
