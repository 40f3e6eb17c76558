/*
 * Bundles status and info strings with a list of card_json entries that starts empty.
 */
using System.Collections.Generic;

public class GetLucky_card_json
{
	public string status;

	public string info;

	public List<card_json> data = new List<card_json>();
}
