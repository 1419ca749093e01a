/*
 * A character trie of bad words. AddKey trims each word and lays down its path, marking the last
 * node. HasBadWord walks the trie from every start position of the text and returns true at the
 * first marked node, so a word inside a longer one also matches.
 */
using System.Collections.Generic;

namespace Zentetra.Util
{
    // Bad-word filter: DataManager adds one word per line of Configs/BadWord, UI_Barrage asks HasBadWord.
    public class TrieFilter
    {
        class Node
        {
            public Dictionary<char, Node> next = new Dictionary<char, Node>();
            public bool end;
        }

        Node _root = new Node();

        public void AddKey(string key)
        {
            // Null, empty and all-space words add nothing.
            if (string.IsNullOrEmpty(key))
                return;
            key = key.Trim();
            if (key.Length == 0)
                return;
            Node node = _root;
            foreach (char c in key)
            {
                Node child;
                if (!node.next.TryGetValue(c, out child))
                {
                    child = new Node();
                    node.next.Add(c, child);
                }
                node = child;
            }
            node.end = true;
        }

        public bool HasBadWord(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            for (int i = 0; i < text.Length; i++)
            {
                Node node = _root;
                // TryGetValue both advances node and ends the inner loop on a miss. With "ab"
                // added, "xab" fails at once from 'x', then from 'a' reaches 'b', whose end is
                // set.
                for (int j = i; j < text.Length && node.next.TryGetValue(text[j], out node); j++)
                {
                    if (node.end)
                        return true;
                }
            }
            return false;
        }
    }
}
