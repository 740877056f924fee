/*
 * Stores a result description as a Localize.Text with its GameContext and an optional stat name;
 * the string constructor wraps raw text and chains to the Text constructor.
 */
using UnityEngine;

namespace BattleTech {
  public class ResultDescriptionEntry {
    public Localize.Text Text;
    public GameContext Context;
    public string statName = "";
    
    public ResultDescriptionEntry(string nonLocalizedText, GameContext context, string theStatName = "") : this(
      new Localize.Text(nonLocalizedText),
      context, theStatName) {
    }

    public ResultDescriptionEntry(Localize.Text nonLocalizedText, GameContext context, string theStatName = "") {
      Text = nonLocalizedText;
      Context = context;
      statName = theStatName;
    }
  }
}
