/*
 * An empty serializable class with no fields and no behavior.
 */
using System;

[Serializable]
public class GameOfferData {
}
