/*
 * Stores which symbol ids belong to a category, with add and remove that report whether the list
 * changed.
 */
using System;
using System.Collections.Generic;

namespace Model
{
	[System.Serializable]
	public class CategorySymbol
    {
        public string CategoryId;
		public List<string> SymbolIds = new List<string>();

        /// <summary>
        /// Refuses an id already listed and returns false, so RemoveSymbolId's single removal is
        /// enough.
        /// </summary>
        public bool AddSymbolId(string symbolId)
        {
            if (this.SymbolIds.Contains(symbolId))
            {
                return false;
            }
            
            this.SymbolIds.Add(symbolId);
            return true;
        }

        public bool RemoveSymbolId(string symbolId)
        {
            if (!this.SymbolIds.Contains(symbolId))
            {
                return false;
            }
            
            this.SymbolIds.Remove(symbolId);
            return true;
        }

        public bool Contains(string symbolId)
        {
            return this.SymbolIds.Contains(symbolId);
        }

        public void RemoveSymbols()
        {
            this.SymbolIds.Clear();
        }
    }
}
