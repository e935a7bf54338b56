/*
 * Tests two client rules directly after a boot without a host. The first is CSV parsing into a
 * column-by-row grid. The second is the rejection of a reply whose VKEY header does not match its
 * body and time.
 */
using System.Collections.Generic;
using Xunit;

public class RuleTests
{
	[Fact]
	public void ASheetSplitsIntoColumnsAndRowsWithQuotedCells()
	{
		Player.Boot.Start(null, false);
		// Cells are indexed [column, row]: a quoted cell keeps its comma and turns doubled quotes
		// into one, and a short row leaves its missing cells null.
		string[,] grid = CSVManager.instance.SplitCsvGrid("1,\"Hello, \"\"world\"\"\",x\r\n2,short\n");

		Assert.Equal(3, grid.GetUpperBound(1));
		Assert.Equal("Hello, \"world\"", grid[1, 0]);
		Assert.Equal("x", grid[2, 0]);
		Assert.Equal("short", grid[1, 1]);
		Assert.Null(grid[2, 1]);
	}

	[Fact]
	public void AReplyThatFailsItsSignatureGivesNoBody()
	{
		Player.Boot.Start(null, false);
		string json = "{\"command\":\"user_info\",\"iErrorCode\":0}";
		string ticks = "638000000000000000";
		string body = System.Convert.ToBase64String(SecretManager.instance.GetPostBody(json, long.Parse(ticks)));
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["WZTIME"] = ticks;
		headers["VKEY"] = SecretManager.instance.GetPostHeader_VKEY(json, ticks);

		// A key made for the same json and time gives the body back; a key made for the json with
		// an added space, or the time header changed by one tick, gives null.
		Assert.Equal(json, SecretManager.instance.GetResponseJsonBody(headers, body));
		headers["VKEY"] = SecretManager.instance.GetPostHeader_VKEY(json + " ", ticks);
		Assert.Null(SecretManager.instance.GetResponseJsonBody(headers, body));
		headers["VKEY"] = SecretManager.instance.GetPostHeader_VKEY(json, ticks);
		headers["WZTIME"] = "638000000000000001";
		Assert.Null(SecretManager.instance.GetResponseJsonBody(headers, body));
	}
}
