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
const ids = () => page.$$eval('#grid tbody tr', (rows) => rows.map((row) => Number(row.cells[1].textContent)));

test('the page registers the Pager with its non-default properties', async () => {
    const html = await open();
    assert.match(html, /\$create\(Ajax\.Controls\.Pager, \{"cssClass":"pager","currentPageCssClass":"current","infoCssClass":"info","rowPerPage":5,"showInfo":true,"showPreviousAndNext":true,"sliderSize":4\}, null, null, \$get\("pager"\)\)/);
});

test('the Pager draws the links for its row count', async () => {
    await open();
    assert.strictEqual(await pagerText(), 'Page 1 of 9<<<1234>>>');
    assert.strictEqual(await page.getAttribute('#pager .current', 'class'), 'current');
    assert.strictEqual(await page.getAttribute('#pager a >> text=">>"', 'title'), 'Page 9\nRows 41 to 42');
    assert.deepStrictEqual(await ids(), [37, 11, 22, 7, 33]);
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
    assert.deepStrictEqual(await ids(), [32, 17, 28, 2, 39]);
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

test('the page registers the Grid with the columns that ToJSConstructor writes', async () => {
    const html = await open();
    assert.match(html, /\$create\(Ajax\.Controls\.Grid, \{"alternatingRowCssClass":"alt","columns":\[new Ajax\.Controls\.GridColumn\('#', 'Id', '', false, '', '', '', 'center', '', '30px', false\), new Ajax\.Controls\.GridColumn\('Name', 'Name', '', true, 'Name', '', '', '', '', '', true\), new Ajax\.Controls\.GridColumn\('Price', 'Price', '\{0:n2\}', true, 'Price', '', '', 'right', '', '', false\)\],"cssClass":"grid",.*"sortOrder":1,/);
});

test('the Grid binds the rows with formats, alignment and alternating classes', async () => {
    await open();
    assert.strictEqual(await page.innerHTML('#grid thead'), '<tr><th></th><th style="width: 30px;">#</th><th style="white-space: nowrap;"><a href="javascript:void(0)">Name</a><img src="down.svg" alt=""></th><th><a href="javascript:void(0)">Price</a></th><th></th></tr>');
    assert.deepStrictEqual(await page.$$eval('#grid tbody tr', (rows) => rows.map((row) => row.className)), ['row', 'alt', 'row', 'alt', 'row']);
    assert.deepStrictEqual(await page.$$eval('#grid tbody tr:nth-child(4) td', (cells) => cells.map((cell) => [cell.textContent, cell.style.textAlign])),
        [['Select', ''], ['7', 'center'], ['Product X7', ''], ['8.75', 'right'], ['Delete', '']]);
    await page.evaluate(() => { $find('grid').set_dataSource([]); $find('grid').dataBind(); });
    assert.strictEqual(await page.$$eval('#grid tr', (rows) => rows.length), 1);
});

test('a sort click orders the rows and shows the sort image', async () => {
    await open();
    await page.evaluate(() => { window.sorts = []; $find('grid').add_sort((sender, args) => sorts.push([args.get_sortColumn(), args.get_sortOrder()])); });
    await page.click('#grid th a >> text=Price');
    assert.deepStrictEqual(await ids(), [1, 2, 3, 4, 5]);
    assert.strictEqual(await page.getAttribute('#grid th img', 'src'), 'up.svg');
    await page.click('#grid th a >> text=Price');
    assert.deepStrictEqual(await ids(), [42, 41, 40, 39, 38]);
    await page.click('#grid th a >> text=Name');
    assert.deepStrictEqual(await page.evaluate(() => sorts), [['Price', 0], ['Price', 1], ['Name', 0]]);
});

test('select and delete raise their events with the row', async () => {
    await open();
    await page.click('#grid tbody tr:nth-child(2) a >> text=Select');
    assert.strictEqual(await page.innerText('#selected'), 'Selected: Product Z11 (row 1)');
    await page.click('#grid tbody tr:nth-child(2) a >> text=Delete');
    assert.deepStrictEqual(await ids(), [37, 22, 7, 33, 18]);
    assert.strictEqual(await page.evaluate(() => $find('pager').get_recordCount()), 41);
});
