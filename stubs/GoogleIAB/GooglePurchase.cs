// Stands in for the Google billing plugin: a purchase and a product's details.
public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
}
