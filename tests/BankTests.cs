using System.Collections.Generic;
using Bill.Game;
using Bill.Ui;
using Framework;
using Xunit;

/// <summary>
/// The bank in the booted game, opened from the lobby's top bar, and purchases through
/// the billing stand-in: a real-money purchase answers unpaid unless the test pays for it.
/// </summary>
public class BankTests : System.IDisposable
{
	IWndTransform bank;

	public BankTests()
	{
		Harness.boot();
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		Harness.frames(2);
		ShopTests.closePopups();
		ShopTests.tap(Window.stage.FindWnd("TopBar").FindWnd("CashWnd"), "add_cash_but");
		Harness.frames(30);
		bank = Window.stage.FindWnd("bank");
	}

	public void Dispose()
	{
		FW.dispatchCmd(CmdBankClose.init());
		ShopTests.closePopups();
	}

	/// The pots the bank shows now, each as "amount price".
	List<string> pots()
	{
		List<string> res = new List<string>();
		for (int i = 0; i < 6; i++)
		{
			IWndTransform item = bank.FindWnd("pots").FindWnd("item", i);
			res.Add(item.FindGui("tfCurrAmount").guiText.text + " " + item.FindGui("tfPrice").guiText.text);
		}
		return res;
	}

	/// What the bank list does when a pot is touched and let go.
	static void select(IWndTransform _pot)
	{
		(_pot.window as WndBankItem).onTouchEvent(ListItemState.SELECTED, 666);
	}

	[Fact]
	public void TopBarOpensTheBankWithEachPotAndItsPrice()
	{
		Assert.True(bank.hasParent);
		Assert.Equal(new[] { "1 000 $0.99", "3 500 $2.99", "6 000 $4.99", "13 000 $9.99", "28 000 $19.99", "75 000 $49.99" }, pots());

		ShopTests.tap(bank, "gold_passive");
		Assert.Equal(new[] { "20 $0.99", "70 $2.99", "120 $4.99", "260 $9.99", "560 $19.99", "1 500 $49.99" }, pots());
		ShopTests.tap(bank, "cash_passive");
		Assert.Equal("1 000 $0.99", pots()[0]);
	}

	[Fact]
	public void PotPurchaseIsUnpaidAndCreditsNothingUnlessPaid()
	{
		ShopTests.setBalance(GameCurrency.CASH, 100);
		IWndTransform pot = bank.FindWnd("pots").FindWnd("item", 1);
		select(pot);
		Assert.Equal(100, BillingGame.get().getBalance(GameCurrency.CASH));

		// The pot of 3 500 holds 500 free; the balance shown follows the credit.
		Unibiller.testPay(Bank.get().getPot(1, false).getID());
		select(pot);
		Harness.frames(120);
		Assert.Equal(3600, BillingGame.get().getBalance(GameCurrency.CASH));
		Assert.Equal("3 600", Window.stage.FindWnd("TopBar").FindWnd("CashWnd").FindGui("cashTf").guiText.text);
		Assert.Equal("YOU GET\n500\nFREE", pot.FindGui("freeTf").guiText.text);
	}

	[Fact]
	public void GameCurrencyPurchaseDebitsAndOneTheBalanceCannotCoverIsRefused()
	{
		ShopTests.setBalance(GameCurrency.GOLD, 40);
		List<string> answers = new List<string>();
		EvListener<CmdBuy4GameCurrencyA> l = _c => answers.Add(_c.getResult() ? "paid" : "lacking " + _c.getErrPotLacking().getID());
		FW.addCmdListener(l);
		FW.dispatchCmd(CmdBuy4GameCurrencyQ.init("item", "item", new GamePrice(30, GameCurrency.GOLD)));
		FW.dispatchCmd(CmdBuy4GameCurrencyQ.init("item", "item", new GamePrice(30, GameCurrency.GOLD)));
		FW.removeCmdListener(l);

		Assert.Equal(new[] { "paid", "lacking gold_1" }, answers.ToArray());
		Assert.Equal(10, BillingGame.get().getBalance(GameCurrency.GOLD));
	}
}
