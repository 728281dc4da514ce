// Drives the example site (started by tests/run) in Debian's chromium.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { chromium } = require('playwright-core');

const url = `http://127.0.0.1:${process.env.PORT || 8080}/Default.aspx`;
let browser, page;

before(async () => {
    browser = await chromium.launch({
        executablePath: '/usr/bin/chromium',
        args: ['--headless', '--no-sandbox', '--disable-gpu', '--disable-quic', '--no-first-run',
            '--disable-background-networking', '--disable-component-update', '--disable-sync'],
    });
});
after(() => browser.close());

async function open() {
    page = await browser.newPage();
    const errors = [];
    page.on('pageerror', (error) => errors.push(error.message));
    const response = await page.goto(url);
    await page.waitForFunction(() => window.Sys && Sys.Application.get_isInitialized());
    assert.deepStrictEqual(errors, []);
    return response.text();
}

const pagerText = () => page.innerText('#pager');
const rows = () => page.$$eval('#rows li', (items) => items.map((item) => item.textContent));

test('the page registers the Pager with its non-default properties', async () => {
    const html = await open();
    assert.match(html, /\$create\(Ajax\.Controls\.Pager, \{"cssClass":"pager","currentPageCssClass":"current","infoCssClass":"info","rowPerPage":5,"showInfo":true,"showPreviousAndNext":true,"sliderSize":4\}, null, null, \$get\("pager"\)\)/);
});

test('the Pager draws the links for its row count', async () => {
    await open();
    assert.strictEqual(await pagerText(), 'Page 1 of 9<<<1234>>>');
    assert.strictEqual(await page.getAttribute('#pager .current', 'class'), 'current');
    assert.strictEqual(await page.getAttribute('#pager a >> text=">>"', 'title'), 'Page 9\nRows 41 to 42');
    assert.deepStrictEqual(await rows(), ['Product 1', 'Product 2', 'Product 3', 'Product 4', 'Product 5']);
});

test('a click moves to another page and raises pageChange once', async () => {
    await open();
    await page.evaluate(() => { window.changes = []; $find('pager').add_pageChange((sender, args) => changes.push(args.get_page())); });
    await page.click('#pager a >> text="<<"');
    await page.click('#pager a >> text="3"');
    await page.click('#pager a >> text=">"');
    assert.deepStrictEqual(await page.evaluate(() => changes), [3, 4]);
    assert.strictEqual(await page.innerText('#pager .info'), 'Page 4 of 9');
    assert.strictEqual(await page.innerText('#pager .current'), '4');
    assert.deepStrictEqual(await rows(), ['Product 16', 'Product 17', 'Product 18', 'Product 19', 'Product 20']);
});

test('the Pager hides on a single page', async () => {
    await open();
    await page.evaluate(() => $find('pager').set_recordCount(5));
    assert.strictEqual(await page.isVisible('#pager'), false);
    await page.evaluate(() => $find('pager').set_recordCount(6));
    assert.strictEqual(await pagerText(), 'Page 1 of 2<<<12>>>');
});

test('the mouse slides the page numbers without changing the page', async () => {
    await open();
    const box = await page.locator('#pager').boundingBox();
    await page.mouse.move(box.x + box.width - 1, box.y + 1);
    assert.strictEqual(await pagerText(), 'Page 1 of 9<<<6789>>>');
    await page.mouse.move(box.x + box.width / 2, box.y + 1);
    assert.strictEqual(await pagerText(), 'Page 1 of 9<<<4567>>>');
});
