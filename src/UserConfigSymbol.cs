/*
 * Plain wrapper holding only an array of symbols.
 */
using Model.Symbol;
using UnityEngine;

public class UserConfigSymbol 
{
    public BaseSymbol[] Symbols;
}
