/*
 * Exposes product lookups as JSON through GET endpoints and one POST endpoint, each with an
 * absolute route under /Product. Every endpoint hands the query to the product service. List
 * results and single-product results pass through the model factory, which turns service entities
 * into view models that carry tier prices. Group, barcode, quantity, price and property results
 * are returned as the service gives them. The controller keeps no state beyond its two injected
 * collaborators.
 */
using VelviMex.Services.Products;
using VelviMex.UserInterface.Factories;
using VelviMex.UserInterface.ViewModels.Product;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class ProductController : ControllerBase
    {

        private readonly IProductService _productService;
        private readonly IProductModelFactory _productModelFactory;

        public ProductController(IProductService productService,
            IProductModelFactory productModelFactory)
        {
            _productService = productService;
            _productModelFactory = productModelFactory;
        }

        [Route("/Product/GetAll")]
        [HttpGet]
        public IActionResult GetAll()
        {
            var model = new ProductGetAllResponseViewModel()
            {
                Products = new System.Collections.Generic.List<ProductWithTierPricesViewModel>()
            };

            // The service result is materialized with ToList before the factory sees it. The
            // factory's list then replaces the empty list set above, so the response holds exactly
            // what the factory returns.
            model.Products = _productModelFactory.PrepareProductsWithTierPrices(_productService.GetAll().ToList());

            return Ok(model);
        }

        [Route("/Product/SearchByName")]
        [HttpGet]
        public IActionResult SearchByName(string name)
        {
            var model = new ProductGetAllResponseViewModel()
            {
                Products = new System.Collections.Generic.List<ProductWithTierPricesViewModel>()
            };

            // The name comes from the query string. What a null, empty or unmatched name returns
            // depends on the service's search, not on this action.
            model.Products = _productModelFactory.PrepareProductsWithTierPrices(_productService.SearchByName(name).ToList());

            return Ok(model);
        }

        [Route("/Product/Get")]
        [HttpGet]
        public IActionResult Get(int Id)
        {
            var product = _productService.Get(Id);

            // A missing product yields 400 Bad Request with no body rather than 404, so clients
            // must read a 400 here as not found.
            if (product == null)
            {
                return BadRequest();
            }

            var model = _productModelFactory.PrepareProductWithTierPrices(product);

            return Ok(model);
        }

        [Route("/Product/GetAllGroups")]
        [HttpGet]
        public IActionResult GetAllGroups()
        {
            return Ok(_productService.GetAllGroups());
        }

        [Route("/Product/GetProductByGroup")]
        [HttpGet]
        public IActionResult GetProductByGroup(int groupId)
        {
            var products = _productService.GetProductsByGroup(groupId);
            // Unlike GetAll, the prepared list is not wrapped in a Products property, so the JSON
            // here is a top-level array.
            return Ok(_productModelFactory.PrepareProductsWithTierPrices(products.ToList()));
        }

        [Route("/Product/GetAllProductInGroups")]
        [HttpGet]
        public IActionResult GetAllProductInGroups()
        {
            return Ok(_productService.GetAllProductInGroups());
        }

        [Route("/Product/GetAllProductBarcodes")]
        [HttpGet]
        public IActionResult GetAllProductBarcodes()
        {
            return Ok(_productService.GetAllProductBarcodes());
        }

        [Route("/Product/GetProductByBarcode")]
        [HttpGet]
        public IActionResult GetProductByBarcode(string barcode)
        {
            // Unlike Get, no null check is made, so an unknown barcode produces whatever the
            // service returns for it, wrapped in Ok.
            return Ok(_productService.GetProductByBarcode(barcode));
        }

        [Route("/Product/GetQuantity")]
        [HttpPost]
        public IActionResult GetQuantity(ProductGetQuantityViewModel model)
        {
            // With ApiController, this complex model is bound from the JSON request body, which is
            // why the lookup uses POST. StoreId and ProductId pick the store and product whose
            // quantity the service reports.
            var response = new ProductGetQuantityResponseViewModel()
            {
                Quantity=_productService.GetProductQuantity(model.StoreId,model.ProductId)
            };
            return Ok(response);

        }

        [Route("/Product/LastSellPirce")]
        [HttpGet]
        public IActionResult LastSellPirce(int ProductId)
        {
            return Ok(_productService.LastSellPirce(ProductId));
        }

        [Route("/Product/LastSellPriceTo")]
        [HttpGet]
        public IActionResult LastSellPriceTo(int ProductId,int PersonId)
        {
            // Both ids are bound from the query string. This is the per-person counterpart of
            // LastSellPirce, which receives only the product id.
            return Ok(_productService.LastSellPriceTo(ProductId,PersonId));
        }

        [Route("/Product/GetProperties")]
        [HttpGet]
        public IActionResult GetProperties(int ProductId)
        {
            return Ok(_productService.GetPropertiesOfProduct(ProductId));
        }

    }
}
